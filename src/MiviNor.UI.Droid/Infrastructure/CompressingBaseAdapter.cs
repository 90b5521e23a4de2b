using Android.Views;
using Android.Widget;

namespace MiviNor.UI.Droid.Infrastructure
{
    /// <summary>
    /// Adapter that shrinks item heights so all items fit the parent, but not below
    /// MinimumItemHeight.
    /// </summary>
    abstract class CompressingBaseAdapter : BaseAdapter
    {
        /// <summary>
        /// MinValue marks a height not yet captured.
        /// </summary>
        private int _defaultMeasuredHeight = int.MinValue;
        private int _defaultConfiguredHeight = int.MinValue;

        public abstract View GetCompressableView(int position, View convertView, ViewGroup parent);

        public int MinimumItemHeight { get; set; }

        public sealed override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = GetCompressableView(position, convertView, parent);

            // save existing configured height, in case we'll overwrite it
            if (convertView == null && _defaultConfiguredHeight < 0) _defaultConfiguredHeight = view.LayoutParameters.Height;

            // Measured once from the first view; all items are assumed to share this height.
            if (_defaultMeasuredHeight < 0)
            {
                // measure real height in a very hackish way
                var unspecifiedHeightSpec = MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
                var exactlyWidthSpec = MeasureSpec.MakeMeasureSpec(parent.Width, MeasureSpecMode.AtMost);
                // we need to measure it with layout parameters that will protect it against landing on odd fractions of px
                view.Measure(exactlyWidthSpec, unspecifiedHeightSpec);
                _defaultMeasuredHeight = view.MeasuredHeight;
            }

            // Example: parent 300 px, 10 items measured at 40 px need 400 px, so each gets max(30,
            // MinimumItemHeight); with 8 items (320 px) the same holds, with 7 the configured
            // height returns.
            if (MinimumItemHeight > 0)
            {
                // we need to guard whether settinngs don't make this list "fit" perfectly
                if (parent.Height < _defaultMeasuredHeight*Count)
                    view.LayoutParameters.Height = System.Math.Max(parent.Height/Count, MinimumItemHeight);
                else
                    view.LayoutParameters.Height = _defaultConfiguredHeight;
            }
            return view;
        }
    }
}
