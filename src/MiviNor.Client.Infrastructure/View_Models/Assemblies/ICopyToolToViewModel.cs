/*
 * Contract for copying tool assemblies. The caller sets AssembliesToCopy, and the view binds to
 * the menu items. ToolCopiedEvent delivers a copied-tool result info, and ExecuteAsyncTask holds a
 * task that callers can await.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies
{

    public interface ICopyToolToViewModel
    {
        /// <summary>
        /// asynchronous task to wait for
        /// </summary>
        Task ExecuteAsyncTask { get; set; }

        event ToolCopiedEventHandler ToolCopiedEvent;
        List<MenuItemViewModel> MenuItems {get;}

        List<IToolAssembly> AssembliesToCopy { get; set; }
    }

    public delegate void ToolAddedEventHandler(object sender, ICopiedToolResultInfo resultInfo);
    public delegate void ToolCopiedEventHandler(object sender, ICopiedToolResultInfo resultInfo);
}
