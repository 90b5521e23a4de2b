using MiviNor.MobilePresenters.Models;
using System;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    /// <summary>
    /// Class CellModelBase.
    /// </summary>
    public abstract class CellModelBase : NotifyPropertyChangedBase, ISpreadSheetCellModel
    {
        /// <summary>
        /// The field backing IsSelected. Notifications fire only on a real change.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Gets or sets the accessory image.
        /// </summary>
        /// <value>The accessory image.</value>
        public string AccessoryImage { get; set; }

        /// <summary>
        /// Gets or sets the accessory image tooltip.
        /// </summary>
        /// <value>The accessory image tooltip.</value>
        public string AccessoryImageTooltip { get; set; }

        /// <summary>
        /// Gets or sets the accessory image command.
        /// </summary>
        /// <value>The accessory image command.</value>
        public Action AccessoryImageCommand { get; set; }

        /// <summary>
        /// Gets or sets the type of the accessory.
        /// </summary>
        /// <value>The type of the accessory.</value>
        public CellAccessoryType AccessoryType { get; set; }

        /// <summary>
        /// Gets or sets the border thickness.
        /// </summary>
        /// <value>The border thickness.</value>
        public BorderThickness BorderThickness { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (value == _isSelected)
                    return;
                _isSelected = value;
                OnPropertyChanged();
            }
        }
    }
}
