using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using MiviNor.UI.Droid.Infrastructure;
using Math = System.Math;

namespace MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds
{
    /// <summary>
    /// An adapter for showing the result of a feeds and speeds calculation.
    /// </summary>
    internal class FeedsAndSpeedResultsAdapter : BaseAdapter
    {
        #region Fields

        private LinearLayout.LayoutParams _codeParams;
        private LinearLayout.LayoutParams _valueParams;
        private LinearLayout.LayoutParams _unitParams;

        private IList<IFeedsAndSpeedsProperty> _items;

        private readonly LayoutInflater _layoutInflater;
        private readonly global::Android.Graphics.Drawables.Drawable _oddSelector;
        private readonly global::Android.Graphics.Drawables.Drawable _evenSelector;
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FeedsAndSpeedResultsAdapter"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public FeedsAndSpeedResultsAdapter(Context context)
        {
            _layoutInflater = LayoutInflater.From(context);
            var a = context.Theme.ObtainStyledAttributes(new[] { Resource.Attribute.detailedSelectorSelectorOdd, Resource.Attribute.detailedSelectorSelectorEven });
            _oddSelector = a.GetDrawable(0);
            _evenSelector = a.GetDrawable(1);
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Gets or sets the items to be displayed.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public IList<IFeedsAndSpeedsProperty> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                MeasureItems();
            }
        }

        /// <summary>
        /// Gets an item by position index.
        /// </summary>
        /// <param name="position">The position of the desired item.</param>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        /// <summary>
        /// Gets the unique id value for an item at a position.
        /// </summary>
        /// <param name="position">The position of the desired item.</param>
        public override long GetItemId(int position)
        {
            return position;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Measures all the items in order to get a consistent indent. It inflates an item view and automatically
        /// runs an auto-measure. It stores the maximum width for the code, value and unit columns.
        /// </summary>
        private void MeasureItems()
        {
            var item = (ViewGroup)_layoutInflater.Inflate(Resource.Layout.single_feeds_result, null);
            var codeView = (TextView) item.GetChildAt(2);
            var valueView = (TextView) item.GetChildAt(3);
            var unitView = (TextView) item.GetChildAt(4);

            var maxCodeWidth = int.MinValue;
            var maxValueWidth = int.MinValue;
            var maxUnitWidth = int.MinValue;

            var sp = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            foreach (var x in Items)
            {
                codeView.Text = x.PropertyCode == null ? x.PropertyCode : "(" + x.PropertyCode + ")";
                valueView.Text = ((INamedValue)x).StringValue;
                unitView.Text = x.UnitString;
                item.Measure(sp, sp);
                
                maxCodeWidth = Math.Max(maxCodeWidth, codeView.MeasuredWidth);
                maxValueWidth = Math.Max(maxValueWidth, valueView.MeasuredWidth);
                maxUnitWidth = Math.Max(maxUnitWidth, unitView.MeasuredWidth);
            }

            var margins = ViewHelper.DpToPx(5);
            _codeParams = new LinearLayout.LayoutParams(maxCodeWidth, ViewGroup.LayoutParams.WrapContent);
            _codeParams.SetMargins(margins, margins, margins, margins);

            _valueParams = new LinearLayout.LayoutParams(maxValueWidth, ViewGroup.LayoutParams.WrapContent);
            _valueParams.SetMargins(margins, margins, margins, margins);

            _unitParams = new LinearLayout.LayoutParams(maxUnitWidth, ViewGroup.LayoutParams.WrapContent);
            _unitParams.SetMargins(margins, margins, margins, margins);
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Gets or sets the view for visualizing the item.
        /// </summary>
        /// <param name="position">The position of the item.</param>
        /// <param name="convertView">The existing item view.</param>
        /// <param name="parent">The view group.</param>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = (convertView as ViewGroup) ?? (ViewGroup)_layoutInflater.Inflate(Resource.Layout.single_feeds_result, parent, false);
            var item = Items[position];

            //Flag
            var flagView = (ImageView)view.GetChildAt(0);
            flagView.SetImageResource(item.IsFlagged ? Resource.Drawable.flagged : 0);
            flagView.Visibility = item.IsFlagged ? ViewStates.Visible : ViewStates.Invisible;

            //Name
            var nameView = (TextView)view.GetChildAt(1);
            nameView.Text = item.Name;

            //Code
            var codeView = (TextView)view.GetChildAt(2);
            codeView.Text = item.PropertyCode == null ? item.PropertyCode : "(" + item.PropertyCode + ")";
            codeView.LayoutParameters = _codeParams;

            //Value
            var valueView = (TextView)view.GetChildAt(3);
            valueView.Text = item.StringValue;
            valueView.LayoutParameters = _valueParams;

            //Unit
            var unitView = (TextView)view.GetChildAt(4);
            unitView.Text = item.UnitString;
            unitView.LayoutParameters = _unitParams;

            //Selector
            view.Background = (position % 2 == 0 ? _evenSelector : _oddSelector).GetConstantState().NewDrawable();

            return view;
        }

        /// <summary>
        /// Gets the size of the dataset.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        public override int Count => Items?.Count() ?? 0;
        #endregion
    }
}
