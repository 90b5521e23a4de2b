/*
 * Builds the export settings panel for a custom tool item from a list of export job options,
 * matching each option by its numeric OptionId. Ids 4 and 5 become checkable file-type combo
 * boxes, and ids 6, 10 and 7 become plain check boxes. The constructor creates the five child view
 * models once and seeds their checked state and selected file type. Update later refreshes only
 * those values on the existing children. Changing IsReadOnly enables or disables every child
 * through Enable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels.Generic;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.ViewModels.Export
{
    public class ExportCustomToolItemSettingsViewModel : NotifyObject
    {
        private bool _isReadOnly;

        public ExportCustomToolItemSettingsViewModel(IList<IExportJobOption> options)
        {
            // SingleOrDefault gives null when no option has the id, which is caught just below,
            // and throws InvalidOperationException when two options share the id.
            var exportJobOption = options.SingleOrDefault(x => x.OptionId == 4);
            if (exportJobOption == null)
            {
                throw new Exception("Missing AntiCollisionModel3D (individual) settings!");
            }
            // Combo entries are sorted by numeric FileType value, so their order does not depend
            // on the order the options arrive in. Each entry pairs the enum value with its display
            // name.
            AntiCollisionModel3D = new CheckedControlViewModel<ComboBoxViewModelFileType>(
                new ComboBoxViewModelFileType(
                exportJobOption.FileTypes.OrderBy(p => p.FileType).Select(x => new Tuple<FileType, string>((FileType)x.FileType, x.Name)),
                "ExportCustomToolItemAntiCollisionModel3DFormatComboBox"),
                exportJobOption.IsSelected,
                exportJobOption.Name,
                "ExportCustomToolItemAntiCollisionModel3DCheckedComboBox");
            var exportJobSelectedOption = exportJobOption.FileTypes.FirstOrDefault(x => x.IsSelected);
            // If no file type is flagged IsSelected, the key falls back to FileType 0. For
            // example, types 3 and 1 with only 3 selected give entries 1 and 3, and 3 is selected.
            AntiCollisionModel3D.Control.SelectItemByKey((FileType)(exportJobSelectedOption?.FileType ?? 0));

            exportJobOption = options.SingleOrDefault(x => x.OptionId == 5);
            if (exportJobOption == null)
            {
                throw new Exception("Missing RenderedModel3D (individual) settings!");
            }
            RenderedModel3D = new CheckedControlViewModel<ComboBoxViewModelFileType>(
                new ComboBoxViewModelFileType(
                exportJobOption.FileTypes.OrderBy(p => p.FileType).Select(x => new Tuple<FileType, string>((FileType)x.FileType, x.Name)),
                "ExportCustomToolItemRenderedModel3DFormatComboBox"),
                exportJobOption.IsSelected,
                exportJobOption.Name,
                "ExportCustomToolItemRenderedModel3DCheckedComboBox");
            exportJobSelectedOption = exportJobOption.FileTypes.FirstOrDefault(x => x.IsSelected);
            RenderedModel3D.Control.SelectItemByKey((FileType)(exportJobSelectedOption?.FileType ?? 0));

            exportJobOption = options.SingleOrDefault(x => x.OptionId == 6);
            if (exportJobOption == null)
            {
                throw new Exception("Missing Drawing2D (individual) settings!");
            }
            Drawing2D = new CheckBoxViewModel(exportJobOption.Name, exportJobOption.IsSelected,
                "ExportCustomToolItemDrawing2DCheckBox");

            exportJobOption = options.SingleOrDefault(x => x.OptionId == 10);
            if (exportJobOption == null)
            {
                throw new Exception("Missing Profile2D (individual) settings!");
            }
            Profile2D = new CheckBoxViewModel(exportJobOption.Name, exportJobOption.IsSelected,
                "ExportCustomToolItemProfile2DCheckBox");

            exportJobOption = options.SingleOrDefault(x => x.OptionId == 7);
            if (exportJobOption == null)
            {
                throw new Exception("Missing ProductImageAndArtwork (individual) settings!");
            }
            ProductImageAndArtwork = new CheckBoxViewModel(exportJobOption.Name, exportJobOption.IsSelected,
                "ExportCustomToolItemProductImageAndArtworkCheckBox");


            // _isReadOnly is still false at this point, so every child starts enabled.
            Enable(!IsReadOnly);
        }

        /// <summary>
        /// Refreshes the checked flags and selected file types on the children built by the
        /// constructor, without rebuilding them, so the combo entry lists stay as first built.
        /// There is no missing-id check here, so every id present at construction must be present
        /// again.
        /// </summary>
        public void Update(IList<IExportJobOption> options)
        {
            var exportJobOption = options.SingleOrDefault(x => x.OptionId == 4);
            var exportJobSelectedOption = exportJobOption.FileTypes.FirstOrDefault(x => x.IsSelected);
            AntiCollisionModel3D.Control.SelectItemByKey((FileType)(exportJobSelectedOption?.FileType ?? 0));
            AntiCollisionModel3D.IsSelected = exportJobOption.IsSelected;

            exportJobOption = options.SingleOrDefault(x => x.OptionId == 5);
            exportJobSelectedOption = exportJobOption.FileTypes.FirstOrDefault(x => x.IsSelected);
            RenderedModel3D.Control.SelectItemByKey((FileType)(exportJobSelectedOption?.FileType ?? 0));
            RenderedModel3D.IsSelected = exportJobOption.IsSelected;

            exportJobOption = options.SingleOrDefault(x => x.OptionId == 6);
            Drawing2D.IsSelected = exportJobOption.IsSelected;

            exportJobOption = options.SingleOrDefault(x => x.OptionId == 10);
            Profile2D.IsSelected = exportJobOption.IsSelected;

            exportJobOption = options.SingleOrDefault(x => x.OptionId == 7);
            ProductImageAndArtwork.IsSelected = exportJobOption.IsSelected;
        }

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                // Returning on an equal value means Enable runs only when the value actually
                // changes.
                if (_isReadOnly == value)
                {
                    return;
                }
                _isReadOnly = value;
                Enable(!IsReadOnly);
            }
        }


        /// <summary>
        /// Calling this directly changes the children's enabled state without touching IsReadOnly,
        /// so the two can differ until IsReadOnly next changes.
        /// </summary>
        public void Enable(bool isEnabled)
        {
            AntiCollisionModel3D.Enable(isEnabled);
            RenderedModel3D.Enable(isEnabled);
            Drawing2D.Enable(isEnabled);
            Profile2D.Enable(isEnabled);
            ProductImageAndArtwork.Enable(isEnabled);
        }

        /// <summary>
        /// These are set only in the constructor, and Update and Enable reach all five children
        /// through them.
        /// </summary>
        public CheckedControlViewModel<ComboBoxViewModelFileType> AntiCollisionModel3D { get; private set; }
        public CheckedControlViewModel<ComboBoxViewModelFileType> RenderedModel3D { get; private set; }
        public CheckBoxViewModel Drawing2D { get; private set; }
        public CheckBoxViewModel Profile2D { get; private set; }
        public CheckBoxViewModel ProductImageAndArtwork { get; private set; }
    }
}
