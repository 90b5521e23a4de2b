/*
 * Turns a list of export job options into six bindable controls for a custom tool assembly export.
 * Three are a check box paired with a format combo box, and three are plain check boxes. The
 * constructor finds each option by its ExportOption id and builds the matching control with its
 * name, checked state and sorted file-type list. It then preselects the file type flagged as
 * selected. Update later pushes fresh option values into the same controls without rebuilding
 * them, and IsReadOnly and Enable switch all six controls together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.ViewModels.Generic;
using MiviNor.DataContractsInterface.ExportJob;
using IFileTypeOption = MiviNor.DataContractsInterface.ExportJob.IFileTypeOption;

namespace MiviNor.Client.Infrastructure.ViewModels.Export
{
    /// <summary>
    /// The six control properties are set once in the constructor and never replaced; later changes
    /// go through Update or Enable.
    /// </summary>
    public class ExportCustomToolAssemblySettingsViewModel : Managers.NotifyObject
    {
        #region Constructor

        public ExportCustomToolAssemblySettingsViewModel(IList<IExportJobOption> options)
        {
            // SingleOrDefault returns null when no option has the id and throws
            // InvalidOperationException when more than one does, so each id must appear at most
            // once in options.
            var antiCollisionModel3D = options.SingleOrDefault(x => x.OptionId == (long)ExportOption.AntiCollisionModel3D);

            // A missing option aborts construction, so all six ids must be present in the list.
            if (antiCollisionModel3D == null)
                throw new Exception("Missing AntiCollisionModel3D settings!");
            // Combo items are (FileType, Name) pairs sorted by the numeric FileType rather than
            // kept in the order they arrive; the last string argument is an identifier handed to
            // each control.
            AntiCollisionModel3D = new CheckedControlViewModel<ComboBoxViewModelFileType>(
                new ComboBoxViewModelFileType(antiCollisionModel3D.FileTypes.OrderBy(p=>p.FileType).Select(x=> new Tuple<Enumerations.Enum.FileType, string>((Enumerations.Enum.FileType)x.FileType, x.Name)),"ExportCustomToolAssemblyAntiCollisionModel3DFormatComboBox"),
                antiCollisionModel3D.IsSelected,
                antiCollisionModel3D.Name,
                "ExportCustomToolAssemblyAntiCollisionModel3DCheckedComboBox");
            // Takes the first file type marked IsSelected, and key 0 is passed when none is.
            // Example: file types 3 and 1 with only 3 selected give combo items ordered 1, 3, with
            // key 3 selected.
            var tmpSelectedFileType = antiCollisionModel3D.FileTypes.FirstOrDefault(x => x.IsSelected);
            AntiCollisionModel3D.Control.SelectItemByKey((Enumerations.Enum.FileType)(tmpSelectedFileType != null ? tmpSelectedFileType.FileType : 0));

            // Looked up like the others but shown as a plain check box with no file-type choice.
            var antiCollisionProfile2D = options.SingleOrDefault(x => x.OptionId == (int)ExportOption.AntiCollisionProfile2D);
            if (antiCollisionProfile2D == null)
                throw new Exception("Missing AntiCollisionProfile2D settings!");
            AntiCollisionProfile2D = new CheckBoxViewModel(antiCollisionProfile2D.Name,
                antiCollisionProfile2D.IsSelected, "ExportCustomToolAssemblyAntiCollisionProfile2DCheckBox");

            var renderedModel3D = options.SingleOrDefault(x => x.OptionId == (long)ExportOption.RenderedModel3D);
            if (renderedModel3D == null)
                throw new Exception("Missing RenderedModel3D settings!");
            RenderedModel3D = new CheckedControlViewModel<ComboBoxViewModelFileType>(
                new ComboBoxViewModelFileType(renderedModel3D.FileTypes.OrderBy(p => p.FileType).Select(x => new Tuple<Enumerations.Enum.FileType, string>((Enumerations.Enum.FileType)x.FileType, x.Name)),"ExportCustomToolAssemblyRenderedModel3DFormatComboBox"),
                renderedModel3D.IsSelected,
                renderedModel3D.Name,
                "ExportCustomToolAssemblyRenderedModel3DCheckedComboBox");
            tmpSelectedFileType = renderedModel3D.FileTypes.FirstOrDefault(x => x.IsSelected);
            RenderedModel3D.Control.SelectItemByKey((Enumerations.Enum.FileType)(tmpSelectedFileType != null ? tmpSelectedFileType.FileType : 0));

            var renderedModelImage3D = options.SingleOrDefault(x => x.OptionId == (long)ExportOption.RenderedModelImage3D);
            if (renderedModelImage3D == null)
                throw new Exception("Missing RenderedModelImage3D settings!");
            RenderedModelImage3D = new CheckBoxViewModel(renderedModelImage3D.Name,
                renderedModelImage3D.IsSelected, "ExportCustomToolAssemblyRenderedModelImage3DCheckBox");

            var drawing2D = options.SingleOrDefault(x => x.OptionId == (long)ExportOption.Drawing2D);
            if (drawing2D == null)
                throw new Exception("Missing EngineeringDrawing settings!");
            EngineeringDrawing = new CheckedControlViewModel<ComboBoxViewModelFileType>(
                new ComboBoxViewModelFileType(drawing2D.FileTypes.OrderBy(p => p.FileType).Select(x => new Tuple<Enumerations.Enum.FileType, string>((Enumerations.Enum.FileType)x.FileType, x.Name)),"ExportCustomToolAssemblyEngineeringDrawingFormatComboBox"),
                drawing2D.IsSelected,
                drawing2D.Name,
                "ExportCustomToolAssemblyEngineeringDrawingCheckedComboBox");
            tmpSelectedFileType = drawing2D.FileTypes.FirstOrDefault(x => x.IsSelected);
            EngineeringDrawing.Control.SelectItemByKey((Enumerations.Enum.FileType)(tmpSelectedFileType != null ? tmpSelectedFileType.FileType : 0));

            // The BMG option is also a plain check box; any file types it carries are not read.
            var iso1399 = options.SingleOrDefault(x => x.OptionId == (long)ExportOption.BmgDrawing);
            if (iso1399 == null)
                throw new Exception("Missing BMG (ISO 13399-70) settings!");
            BmgDrawing = new CheckBoxViewModel(iso1399.Name,
                iso1399.IsSelected, "ExportCustomToolAssemblyBmgCheckBox");

            // IsReadOnly is still false here, so all controls start enabled; setting it to true
            // afterwards disables them.
            Enable(!IsReadOnly);
        }

        /// <summary>
        /// Refreshes checked states and selected file types in place from a new options list.
        /// Unlike the constructor it does not check for missing ids, so the list must still hold
        /// all six options. The combo item lists are not rebuilt; only the selected key changes.
        /// </summary>
        public void Update(IList<IExportJobOption> options)
        {
            var antiCollisionModel3D = options.SingleOrDefault(x => x.OptionId == (long)ExportOption.AntiCollisionModel3D);
            // Same fallback as the constructor: with no selected file type, key 0 is passed.
            var selectedFileType = antiCollisionModel3D.FileTypes.FirstOrDefault(x => x.IsSelected);
            AntiCollisionModel3D.Control.SelectItemByKey((Enumerations.Enum.FileType)(selectedFileType != null ? selectedFileType.FileType : 0));
            AntiCollisionModel3D.IsSelected = antiCollisionModel3D.IsSelected;

            var antiCollisionProfile2D = options.SingleOrDefault(x => x.OptionId == (int)ExportOption.AntiCollisionProfile2D);
            AntiCollisionProfile2D.IsSelected = antiCollisionProfile2D.IsSelected;

            var renderedModel3D = options.SingleOrDefault(x => x.OptionId == (long)ExportOption.RenderedModel3D);
            selectedFileType = renderedModel3D.FileTypes.FirstOrDefault(x => x.IsSelected);
            RenderedModel3D.Control.SelectItemByKey((Enumerations.Enum.FileType)(selectedFileType != null ? selectedFileType.FileType : 0));
            RenderedModel3D.IsSelected = renderedModel3D.IsSelected;

            var renderedModelImage3D = options.SingleOrDefault(x => x.OptionId == (long)ExportOption.RenderedModelImage3D);
            RenderedModelImage3D.IsSelected = renderedModelImage3D.IsSelected;

            var engineeringDrawing = options.SingleOrDefault(x => x.OptionId == (long)ExportOption.Drawing2D);
            selectedFileType = engineeringDrawing.FileTypes.FirstOrDefault(x => x.IsSelected);
            EngineeringDrawing.Control.SelectItemByKey((Enumerations.Enum.FileType)(selectedFileType != null ? selectedFileType.FileType : 0));
            EngineeringDrawing.IsSelected = engineeringDrawing.IsSelected;

            var bmgDrawing = options.SingleOrDefault(x => x.OptionId == (long)ExportOption.BmgDrawing);
            BmgDrawing.IsSelected = bmgDrawing.IsSelected;

        }

        #endregion

        #region Properties

        /// <summary>
        /// Defaults to false, which leaves the controls editable.
        /// </summary>
        private bool _isReadOnly;
        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                // Returns early on an unchanged value, so Enable runs only when the state really
                // flips.
                if (_isReadOnly == value)
                    return;

                _isReadOnly = value;
                Enable(!IsReadOnly);
            }
        }

        /// <summary>
        /// The combined properties pair a check state with a format choice, while the
        /// CheckBoxViewModel ones carry only a check state.
        /// </summary>
        public CheckedControlViewModel<ComboBoxViewModelFileType> AntiCollisionModel3D { get; private set; }

        public CheckBoxViewModel AntiCollisionProfile2D { get; private set; }

        public CheckedControlViewModel<ComboBoxViewModelFileType> RenderedModel3D { get; private set; }

        public CheckBoxViewModel RenderedModelImage3D { get; private set; }

        public CheckedControlViewModel<ComboBoxViewModelFileType> EngineeringDrawing { get; private set; }

        public CheckBoxViewModel BmgDrawing { get; private set; }


        #endregion

        #region Methods

        /// <summary>
        /// Passes the same flag to all six controls without touching IsReadOnly. A direct call can
        /// therefore leave the controls out of step with that property until it next changes.
        /// </summary>
        public void Enable(bool isEnabled)
        {
            AntiCollisionModel3D.Enable(isEnabled);
            AntiCollisionProfile2D.Enable(isEnabled);
            RenderedModel3D.Enable(isEnabled);
            RenderedModelImage3D.Enable(isEnabled);
            EngineeringDrawing.Enable(isEnabled);
            BmgDrawing.Enable(isEnabled);
        }

        #endregion
    }
}
