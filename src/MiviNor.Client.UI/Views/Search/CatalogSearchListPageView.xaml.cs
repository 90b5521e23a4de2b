/*
 * Shows the catalog search list as a WPF window, exported through MEF as
 * ICatalogSearchListWindowView with a new instance per import. The window is owned by the
 * application's main window when one exists. On closing, if the data context is a
 * CatalogSearchListPageViewModel whose SelectionHandled is false, SaveCatalog runs first. The
 * explicit interface members forward to the Window's own Show, ShowDialog, Hide and Close.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;

using MiviNor.Client.Infrastructure.View_Interfaces.Catalogs;
using MiviNor.Client.Infrastructure.View_Models.Search;


using MiviNor.DataContracts;

namespace MiviNor.Client.UI.Views.Search
{
    /// <summary>
    /// Code behind for CatalogSearchListPageView.
    /// </summary>
    [Export(typeof(ICatalogSearchListWindowView))]
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class CatalogSearchListPageView : Window, ICatalogSearchListWindowView
    {
       
        public CatalogSearchListPageView()
        {

            InitializeComponent();

            if (Application.Current.MainWindow != null)
            {

                Owner = Application.Current.MainWindow;
            }

            // Other data contexts return early, leaving any cancellation set by another handler in
            // place.
            Closing += (o, e) =>
                {
                    var vModel = this.DataContext as CatalogSearchListPageViewModel;

                    if (vModel == null)
                        return;

                    if (vModel.SelectionHandled == false)
                        vModel.SaveCatalog();

                    // Reached only after the view model check, so closing goes ahead even if
                    // another handler asked to cancel.
                    e.Cancel = false;
                };

        }

        #region ICatalogSearchListWindowView

        void ICatalogSearchListWindowView.Show()
        {
            this.Show();
        }

        bool? ICatalogSearchListWindowView.ShowDialog()
        {
            // Blocks until the window closes and returns its DialogResult.
            return this.ShowDialog();
        }
        void ICatalogSearchListWindowView.Hide()
        {
            this.Hide();

        }

        void ICatalogSearchListWindowView.Close()
        {
            this.Close();
        }
       
        # endregion
    }
}
