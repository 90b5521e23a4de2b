/*
 * Wraps an export shell view model in a dialog window model whose title is the localized Export
 * text followed by a caller-supplied title. Show opens the dialog through the popup service, and
 * Close, OnClose, OnCancel, OnOk and the Escape command each close it the same way. Every call
 * resolves the popup service again from the application objects provider.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Services;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using ML = MiviNor.Common.ClientLocalizableResources;
using Resource = MiviNor.Common.ClientLocalizableResources.Resource;
using MiviNor.Client.Infrastructure.ViewModels.Export;

namespace MiviNor.Client.Infrastructure.ViewModels.Assemblies.Export
{
    public class ExportToolAssembliesContainerViewModel : View_Models.AsyncEnabledViewModel
    {
        public BitmapImage MiviNorIcon { get { return ImageResources.StaticImageResource.MiviNorIcon; } }

        public ICommand EscCloseCommand
        {
            get
            {
                // A new command is built on each read of this property; executing it ignores its
                // parameter and calls Close.
                return new SimpleCommand(o =>
                {
                    Close();
                });
            }
        }

        public void OnClose()
        {
            // CloseDialog receives this container, the same instance Show hands to ShowDialog.
            var windowService = Common.Core.ApplicationObjectsProvider.Instance.Get<IWindowPopupService>();
            windowService.CloseDialog(this);
        }

        public void OnCancel()
        {
            var windowService = Common.Core.ApplicationObjectsProvider.Instance.Get<IWindowPopupService>();
            windowService.CloseDialog(this);
        }

        public void OnOk()
        {
            var windowService = Common.Core.ApplicationObjectsProvider.Instance.Get<IWindowPopupService>();
            windowService.CloseDialog(this);
        }

        public string Title { get; private set; }

        public ExportShellViewModel ChildViewModel { get; private set; }

        public ExportToolAssembliesContainerViewModel(ExportShellViewModel childView, string title)
        {
            ChildViewModel = childView;
            // Example: a title of "Tools" gives the localized Export text, then " - Tools".
            Title = $"{Resource.Export} - {title}";
        }

        public void Show()
        {
            var windowService = Common.Core.ApplicationObjectsProvider.Instance.Get<IWindowPopupService>();
            // The dialog receives this container, not ChildViewModel.
            windowService.ShowDialog(this);
        }
        public void Close()
        {
            var windowService = Common.Core.ApplicationObjectsProvider.Instance.Get<IWindowPopupService>();
            windowService.CloseDialog(this);
        }
    }
}
