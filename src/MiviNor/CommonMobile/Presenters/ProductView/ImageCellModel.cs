using System;
using System.Threading.Tasks;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    /// <summary>
    /// An image cell with an optional click and an enabled state that can be computed.
    /// </summary>
    public class ImageCellModel : StringCellModel, ISpreadSheetCellModelWithValueForFilter
    {
        /// <summary>
        /// The click.
        /// </summary>
        private readonly Func<Task> _click;
        private bool _enabled;

        public string ImagePath
        {
            get;
            private set;
        }

        /// <summary>
        /// Only cells built with a click handler count as clickable.
        /// </summary>
        public bool IsClickable
        {
            get
            {
                return this._click != null;
            }
        }

        public bool Enabled
        {
            get
            {
                return this.EnabledFunction();
            }
            // Setting Enabled replaces any custom EnabledFunction with the fixed value.
            set
            {
                _enabled = value;
                this.EnabledFunction = () => _enabled;
            }
        }

        public Func<bool> EnabledFunction { get; set; }

        public string Tooltip { get; set; }

        public bool AccountForMultiplicationFactor { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:MiviNor.CommonMobile.Presenters.ProductView.ImageCellModel" /> class.
        /// </summary>
        /// <param name="imagePath">The image path.</param>
        /// <param name="click">The click.</param>
        /// <param name="enabled">if set to <c>true</c> sell is enabled to modify its value.</param>
        public ImageCellModel(string imagePath = null, Action click = null, bool enabled = true)
            : this(imagePath ?? string.Empty, click != null ? () =>
            {
                click();
                return Task.CompletedTask;
            } : (Func<Task>)null, enabled)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:MiviNor.CommonMobile.Presenters.ProductView.ImageCellModel" /> class.
        /// </summary>
        /// <param name="imagePath">The image path.</param>
        /// <param name="click">The click.</param>
        public ImageCellModel(string imagePath, Func<Task> click, bool enabled = true)
            : base(imagePath)
        {
            _click = click;
            ImagePath = imagePath;
            this.Enabled = enabled;
            // A delegate assigned later can make Enabled dynamic. Call RefreshEnabled so bindings
            // re-read it.
            this.EnabledFunction = () => _enabled;
        }

        /// <summary>
        /// Clicks the error image.
        /// </summary>
        public Task Click()
        {
            // When there is no handler, this returns a completed task instead of null.
            return _click?.Invoke() ?? Task.CompletedTask;
        }

        public void RefreshEnabled()
        {
            OnPropertyChanged(nameof(Enabled));
        }

        /// <summary>
        /// 
        /// Value should be the same as specified App.xaml in collection ClientLocalizableResources.
        /// </summary>
        public string StringValueForFilter
        {
            get;
            set;
        }
    }
}
