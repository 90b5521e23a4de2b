/*
 * A grid cell that holds a fixed array of image cells, which can be indexed, counted and
 * enumerated, while its own text value stays empty. It works out once whether any image is
 * clickable or has a tooltip, and then reuses that answer. It also holds a separate string that is
 * used for filtering.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public class MultiImageCellModel : StringCellModel, ISpreadSheetCellModelWithValueForFilter, IEnumerable<ImageCellModel>
    {
        public int NestedLevel { get; set; }

        private readonly ImageCellModel[] _images;
        private bool? _anyCellHasClickHandlersOrTooltips;

        public MultiImageCellModel(IEnumerable<ImageCellModel> images = null) : base(string.Empty)
        {
            // A null argument becomes an empty array, so Count is 0 and enumeration yields
            // nothing. Any other sequence is copied into an array once, here.
            _images = images?.ToArray() ?? new ImageCellModel[] { };
        }

        public ImageCellModel this[int i]
        {
            get { return _images[i]; }
        }

        public bool AnyCellHasClickHandlersOrTooltips
        {
            get
            {
                // The result is computed on first read and stored. Later reads return the stored
                // value even if the images' clickability or tooltips have changed since.
                if (_anyCellHasClickHandlersOrTooltips != null)
                    return _anyCellHasClickHandlersOrTooltips.Value;

                _anyCellHasClickHandlersOrTooltips = _images.Any(x => x.IsClickable || !string.IsNullOrEmpty(x.Tooltip));
                return _anyCellHasClickHandlersOrTooltips.Value;
            }
        }

        public int Count
        {
            get { return _images.Length; }
        }

        /// <summary>
        /// Both enumerators walk the same array. The generic one is reached only through the
        /// interface, and the public one is non-generic.
        /// </summary>
        IEnumerator<ImageCellModel> IEnumerable<ImageCellModel>.GetEnumerator()
        {
            return ((IEnumerable<ImageCellModel>) _images).GetEnumerator();
        }

        public override string ToString()
        {
            return base.ToString();
        }

        public IEnumerator GetEnumerator()
        {
            return _images.GetEnumerator();
        }

        public string StringValueForFilter { get; set; }
    }
}
