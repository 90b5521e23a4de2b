/*
 * Adapter for a spinner of BrandComboboxItem entries. The collapsed view shows the same fixed 34dp
 * image for every brand, and the drop-down list shows each item's Title in bold 20sp text with 5dp
 * padding. Views are recycled through convertView, so the styling runs only when a new view is
 * created.
 */
using Android.Views;
using Android.Widget;
using static MiviNor.CommonMobile.Presenters.TaskPanel.UserMenuPresenter;
using MiviNor.UI.Droid.Infrastructure;
using System.Collections.Generic;

namespace MiviNor.UI.Droid
{
	internal class BrandSpinnerAdapter: BaseAdapter
	{
		private readonly IList<BrandComboboxItem> _items;

		public BrandSpinnerAdapter(IList<BrandComboboxItem> items)
		{
			_items = items;
		}

		public BrandComboboxItem this[int position] => _items[position];

		public int IndexOf(BrandComboboxItem item)
		{
			return _items.IndexOf(item);
		}

		/// <summary>
		/// Returns null for every position; items are reached through the indexer instead.
		/// </summary>
		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			// The position doubles as the item id.
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// The cast assumes any recycled view was created by this method.
			var imageView = (ImageViewEx) convertView;
			if (imageView == null)
			{
				imageView = new ImageViewEx(parent.Context);
				imageView.LayoutParameters = new LinearLayout.LayoutParams(ViewHelper.DpToPx(34), ViewHelper.DpToPx(34));
				// The image is set only on creation and never depends on position.
				imageView.SetImageResource(Resource.Drawable.github_circular);
			}
			return imageView;
		}

		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			var textView = (TextView) convertView;
			if (textView == null)
			{
				textView = new TextView(parent.Context);
				textView.TextSize = 20;
				textView.Typeface = Android.Graphics.Typeface.DefaultFromStyle(Android.Graphics.TypefaceStyle.Bold);
				var padding = ViewHelper.DpToPx(5);
				textView.SetPadding(padding, padding, padding, padding);
			}
			// Text is set on every call, so a recycled view shows the title for the current
			// position.
			textView.Text = _items[position].Title;

			return textView;
		}

		public override int Count => _items.Count;
	}
}
