/*
 * Backs a detail dialog for one tool assembly. It shows who created and last modified the
 * assembly, lets the user edit its description, and picks a caption and title-bar icon from the
 * assembly's target library type. The editable description starts as a copy of the stored one.
 * Pressing OK compares the two and sends an update on a background task only if they differ. The
 * dialog then closes without waiting, so a failed update appears later as an error message box
 * rather than keeping the dialog open.
 */
using System.Windows.Input;
using System.Windows.Media;
using System.Threading.Tasks;
using System.Windows;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Data;
using MiviNor.Client.Infrastructure.Managers;
using ClrLocRes = MiviNor.Common.ClientLocalizableResources.Resource;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.User;
using MiviNor.Client.Infrastructure.Services;

namespace MiviNor.Client.Infrastructure.Assemblies
{
    public class ToolAssemblyDetailViewModel : NotifyObject
    {
        private readonly IToolAssembly _toolAssembly;
        private ICommand _okCommand;

        private readonly IContext _context;
        private string _description;

        public string DetailCaption
        {
            get
            {
                // Tool libraries and workholding get their own captions, and any other library
                // type falls back to the generic info text. The same caption also titles the error
                // box raised from HandleOk.
                switch (_toolAssembly.Info.TargetLibraryType)
                {
                    case ToolLibraryType.ToolLibrary:
                        return ClrLocRes.ToolAssemblyDetailCaption;
                    case ToolLibraryType.Workholding:
                        return ClrLocRes.MyWorkholdingDetailCaption;
                    default:
                        return ClrLocRes.Info;
                }
            }
        }

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value, nameof(Description)); }
        }

        public string LastModifiedBy
        {
            get { return _toolAssembly.Info.ModifiedBy; }
        }

        public string CreatedBy
        {
            get { return _toolAssembly.Info.CreatedBy; }
        }

        public ICommand OkCommand
        {
            // Created on first access and cached, so every binding sees the same command instance.
            get { return _okCommand ?? (_okCommand = new SimpleCommand(HandleOk)); }
        }

        public ImageSource TitleBarIcon
        {
            get
            {
                switch (_toolAssembly.Info.TargetLibraryType)
                {
                    case ToolLibraryType.ToolLibrary:
                        return ImageResources.StaticImageResource.MyToolsLibraryIcon;
                    case ToolLibraryType.Workholding:
                        return ImageResources.StaticImageResource.MyWorkholdingsIcon;
                    default:
                        // Any library type other than the two named ones shows the tool library
                        // icon, the same as ToolLibrary.
                        return ImageResources.StaticImageResource.MyToolsLibraryIcon;
                }
            }
        }

        public ToolAssemblyDetailViewModel(IContext context, IToolAssembly toolAssembly)
        {
            _toolAssembly = toolAssembly;
            _context = context;
            // This is a working copy for editing, and the stored info is left untouched. HandleOk
            // compares against that stored value, so leaving the text as it was sends nothing.
            _description = _toolAssembly.Info.Description;
        }

        private void HandleOk(object obj)
        {
            // Unchanged text skips the update call entirely.
            if (Description != _toolAssembly.Info.Description)
            {
                Task.Run(() =>
                {
                    var user = _context.GetUser();
                    // The update passes the existing title and id together with the edited
                    // description.
                    user.UpdateToolAssembly(_toolAssembly,
                        new ToolAssemblyInfoExtended(_toolAssembly.Info.Title, Description, _toolAssembly.Info.Id));
                }).ContinueWith(t =>
                {
                    // Runs only when the update task faulted. GetBaseException unwraps the task's
                    // AggregateException so the message box shows the innermost error's message.
                    _context.GetExportedService<IMessageBox>().Show(t.Exception.GetBaseException().Message, DetailCaption,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                }, TaskContinuationOptions.OnlyOnFaulted);
            }

            // The dialog closes whether or not the description changed and before any background
            // update finishes. If no popup service is registered, nothing is closed.
            var windowService = _context.Get<IWindowPopupService>();
            windowService?.CloseDialog(this);
        }
    }
}
