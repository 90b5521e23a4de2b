/*
 * Drives the custom export settings page: it picks the custom entry from the current export
 * settings, splits that entry's options into tool assembly, tool item and package format groups,
 * and gives each group its own child view model. When the package format selection changes, the
 * package format child calls back, which switches the two other groups on or off. The export
 * command reads every child back into one ExportOptions object, stores it on the shared export
 * model and calls OnExport. The cancel command only raises a page change. InitializeView must run
 * first, since it creates the children the commands read.
 */
using MiviNor.Client.Infrastructure.Commands;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MiviNor.Data.Export;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Client.Infrastructure.ViewModels.Generic;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Export
{
    /// <summary>
    ///     View model for ExportCustomSettingsView
    /// </summary>
    public class ExportCustomSettingsViewModel : ExportBaseViewModel
    {
        #region Constructors and Destructor

        /// <summary>
        /// Default constructor for ExportCustomSettingsViewModel
        /// </summary>
        /// <param name="context">Context that holds application caches</param>
        /// <param name="settingsCache">Cache of prepopulated standard export settings</param>
        /// <param name="currentExportModel">Current export settings model</param>
        public ExportCustomSettingsViewModel(IContext context,
                Dictionary<long, IExportJobSettings> settingsCache,
                IExportModel currentExportModel)
                : base(context, settingsCache, currentExportModel)
        {
        } // end ctor()

        #endregion

        #region ICommand handlers

        private ICommand _exportCommand;

        /// <summary>
        /// Lazily created command that requests export initialization
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                // The command is built on first read and cached in the field, so every binding
                // gets the same instance.
                return _exportCommand ?? (_exportCommand = new SimpleCommand(DoExport));
            }
        }

        private ICommand _cancelCommand;

        /// <summary>
        /// Lazily created command that cancels export initialization
        /// </summary>
        public ICommand CancelExportCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new SimpleCommand(CancelExport));
            }
        }

        #endregion

        #region Public view models

        /// <summary>
        /// View model control responding for the package format combobox
        /// </summary>
        public ExportCustomPackageFormatSettingsViewModel ExportPackageFormatSettings { get; private set; }

        /// <summary>
        /// View model control responding for the Tool Assembly export settings options
        /// </summary>
        public ExportCustomToolAssemblySettingsViewModel ToolAssemblySettings { get; private set; }

        /// <summary>
        /// View model control responding for the Tool Item export settings options
        /// </summary>
        public ExportCustomToolItemSettingsViewModel ToolItemSettings { get; private set; }

        #endregion

        #region Private fields

        /// <summary>
        /// Holds the custom settings entry found by InitializeView. It stays null when there is
        /// none, and DoExport then does nothing.
        /// </summary>
        private IExportJobSettings _currentExportSettings;

        #endregion

        #region ExportBaseViewModel overrides

        /// <summary>
        /// Initializes the visual control that are bound to the view model
        /// overriden from the base class
        /// </summary>
        public override void InitializeView()
        {
            // Only the first entry flagged as custom is used, and any further custom entries are
            // ignored.
            _currentExportSettings = CurrentExportSettings.FirstOrDefault(p => p.IsCustom);
            if(_currentExportSettings == null)
                return;

            // Each query keeps only the options of one group type, so options of any other group
            // type reach none of the children.
            var tmpToolAssemblyOptions = _currentExportSettings.Options
                .Where(e => e.GroupType == ExportJobOptionGroup.ToolAssembly).ToList();
            ToolAssemblySettings = new ExportCustomToolAssemblySettingsViewModel(tmpToolAssemblyOptions);

            var tmpToolItemOptions = _currentExportSettings.Options
                .Where(e => e.GroupType == ExportJobOptionGroup.ToolItem).ToList();
            ToolItemSettings = new ExportCustomToolItemSettingsViewModel(tmpToolItemOptions);

            var tmpExportPackageFormat = _currentExportSettings.Options
                .Where(p => p.GroupType == ExportJobOptionGroup.ExportPackageFormat).ToList();
            // The tool assembly and tool item children are created before this one because
            // OnPackageFormatChanged uses them without a null check.
            ExportPackageFormatSettings = new ExportCustomPackageFormatSettingsViewModel(
                tmpExportPackageFormat,
                OnPackageFormatChanged);

            // The three child properties have private setters that raise no notification, so the
            // view is told here that all three were replaced.
            RaisePropertyChanged(() => ToolAssemblySettings);
            RaisePropertyChanged(() => ToolItemSettings);
            RaisePropertyChanged(() => ExportPackageFormatSettings);
        }

        #endregion

        #region Private helpers

        private void OnPackageFormatChanged(ComboBoxViewModel<ExportJobOptionEnumValueDefinition>.ComboBoxItemViewModel<ExportJobOptionEnumValueDefinition> comboBoxItemViewModel)
        {
            // A null selection leaves both groups as they are.
            if (comboBoxItemViewModel == null)
                return;

            var selectedItem = comboBoxItemViewModel.Value;

            // SingleToolFile enables both the tool assembly and tool item groups, MultiToolFile
            // disables both, and any other value leaves their state unchanged.
            switch (selectedItem)
            {
                case ExportJobOptionEnumValueDefinition.SingleToolFile:
                    ToolAssemblySettings.Enable(true);
                    ToolItemSettings.Enable(true);
                    break;
                case ExportJobOptionEnumValueDefinition.MultiToolFile:
                    ToolAssemblySettings.Enable(false);
                    ToolItemSettings.Enable(false);
                    break;
            }
        }

        private FileType? GetFileTypeValue(CheckedControlViewModel<ComboBoxViewModelFileType> container)
        {
            // A file type is returned only when its checkbox is selected and the chosen type is
            // above FileType.None. For example, a checked box with FileType.None chosen still
            // yields null, as does an unchecked box with any type chosen.
            return (container.IsSelected && container.Control.SelectedItem.Value > FileType.None)
                ? container.Control.SelectedItem.Value
                : (FileType?)null;
        }

        private void DoExport(object value)
        {
            // Without a custom settings entry the children were never created, so the export stops
            // here.
            if (_currentExportSettings == null)
                return;

            // Arguments go in this order: the package format, then the tool assembly outputs, then
            // the tool item outputs, then the settings id and the settings entry itself. File-type
            // outputs go through GetFileTypeValue, and the rest pass their checkbox state.
            var exportOptions = new ExportOptions(
                    ExportPackageFormatSettings.ExportPackageFormat.Control.SelectedItem.Value,
                    GetFileTypeValue(ToolAssemblySettings.AntiCollisionModel3D),
                    ToolAssemblySettings.AntiCollisionProfile2D.IsSelected,
                    GetFileTypeValue(ToolAssemblySettings.RenderedModel3D),
                    ToolAssemblySettings.RenderedModelImage3D.IsSelected,
                    GetFileTypeValue(ToolAssemblySettings.EngineeringDrawing),
                    ToolAssemblySettings.BmgDrawing.IsSelected,
                    GetFileTypeValue(ToolItemSettings.AntiCollisionModel3D),
                    GetFileTypeValue(ToolItemSettings.RenderedModel3D),
                    ToolItemSettings.Drawing2D.IsSelected,
                    ToolItemSettings.Profile2D.IsSelected,
                    ToolItemSettings.ProductImageAndArtwork.IsSelected,
                    _currentExportSettings.SettingsId,
                    _currentExportSettings);
            // The options are stored on the shared export model first, so the model already
            // carries them when OnExport is called.
            CurrentExportModel.Options = exportOptions;
            OnExport();
        }

        private void CancelExport(object value)
        {
            // Cancel hands this view model to the page change handler and leaves the export model
            // untouched.
            PageChangeEvent(this);
        }

        #endregion
    }
}
