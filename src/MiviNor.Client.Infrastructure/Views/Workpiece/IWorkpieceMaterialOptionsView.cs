/*
 * Workpiece material options view that can be shown and closed.
 */
using System.Waf.Applications;
using MiviNor.Client.Infrastructure.ViewModels.Workpieces;

namespace MiviNor.Client.Infrastructure.Views.Workpiece
{
    public interface IWorkpieceMaterialOptionsView : IView
    {
        void Show();
        void Close();
    }
}
