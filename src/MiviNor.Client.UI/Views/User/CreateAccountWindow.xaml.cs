/*
 * Provides the account creation window, exported through MEF as ICreateAccountWindowView with a
 * new instance per import. It is placed relative to the main window and owned by it only while
 * that window is visible.
 */
using System.ComponentModel.Composition;
using System.Windows;

using MiviNor.Client.Infrastructure.View;

namespace MiviNor.Client.UI.Views.User
{
    [Export(typeof(ICreateAccountWindowView))]
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class CreateAccountWindow : Window, ICreateAccountWindowView
    {
        public bool IsModal { get; set; }
        
        public CreateAccountWindow()
        {
    
            InitializeComponent();

            #region
             
                if (Application.Current != null)
                {
                    if (Application.Current.MainWindow != null)
                    {
                        // WPF rejects an Owner that has never been shown, so ownership is set only
                        // for a visible main window.
                        if (Application.Current.MainWindow.IsVisible)
                        {

                            Owner = Application.Current.MainWindow;

                        }

                        // Positioning still applies when the main window is hidden: a main window
                        // at Left 100 and Width 800 puts this one at Left 300.
                        this.Left = Application.Current.MainWindow.Left + (Application.Current.MainWindow.Width / 4);
                        this.Top = Application.Current.MainWindow.Top + (Application.Current.MainWindow.Height / 4);
                    }
                }
           
            #endregion

        }


       
    }
}
