/*
 * Abstract base for option tabs, where Header is another name for Text.
 */
using System.Diagnostics.CodeAnalysis;
using MiviNor.Client.Infrastructure.View_Models;

namespace MiviNor.Client.Infrastructure.ViewModels.Workpieces
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules",
        "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed.")]
    public abstract class WorkpieceMaterialOptionsTabViewModel : AsyncEnabledViewModel
    {
        public string Text { get; set; }

        protected WorkpieceMaterialOptionsTabViewModel()
        {  
        }

        /// <summary>
        /// Reads and writes the same Text value, raising no change notification.
        /// </summary>
        public string Header
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
