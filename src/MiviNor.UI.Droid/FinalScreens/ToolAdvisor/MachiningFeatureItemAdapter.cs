/*
 * Builds the rows of a spinner of machining feature items, inflating a new row on each call
 * without reusing convertView. Each row shows the item's caption and, when its image id is
 * non-zero, an icon found through the image cache service. The closed view and the drop-down rows
 * share ProcessDropDownItem. Only the closed view passes layout params, which size the icon to
 * wrap its width and match the row height. An item's position also serves as its id.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidApp = Android.App.Application;
using Uri = System.Uri;
using MiviNor.Common.Core;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.UI.Droid.Infrastructure;
using System;
using System.Collections.Generic;

namespace MiviNor.UI.Droid.FinalScreens.ToolAdvisor
{
	internal class MachiningFeatureItemAdapter : BaseAdapter<IMachiningFeatureEnumItem>
	{
		private Drawable _listItemBackground;
		private IList<IMachiningFeatureEnumItem> _items;

		/// <summary>
		/// The handle constructor starts with an empty list, so Count is 0 and no rows are built.
		/// </summary>
		public MachiningFeatureItemAdapter(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
			_items = new List<IMachiningFeatureEnumItem>();
		}

		public MachiningFeatureItemAdapter(IList<IMachiningFeatureEnumItem> items)
		{
			// Holds the caller's list reference, so later changes to that list show up in Count
			// and the indexer.
			_items = items;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var imageLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
			return ProcessDropDownItem(position, parent, imageLayoutParams);
		}

		public override View GetDropDownView (int position, View convertView, ViewGroup parent)
		{
			return ProcessDropDownItem (position, parent);
		}
						
		public override int Count
		{
			get { return _items.Count; }
		}

		public override IMachiningFeatureEnumItem this[int position]
		{
			get { return _items[position]; }
		}

		private View ProcessDropDownItem(int position, ViewGroup parent, ViewGroup.LayoutParams imageLayoutParams = null)
		{
			// The theme's choice background is resolved once from the first parent's context and
			// cached. Each row gets its own copy through NewDrawable, so rows do not share
			// drawable state.
			if (_listItemBackground == null)
			{
				var typedValue = parent.Context.Theme.ObtainStyledAttributes(new[] { Resource.Attribute.listChoiceBackgroundIndicator });
				_listItemBackground = typedValue.GetDrawable(0);
			}

			var view = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.dialog_spinner_item, parent, false);

			ImageViewEx icon = view.FindViewById<ImageViewEx>(Android.Resource.Id.Icon);
			TextView text = view.FindViewById<TextView>(Android.Resource.Id.Text1);

			IMachiningFeatureEnumItem item = _items[position];

			//Hide CheckBox because its not required
			CheckBox check = view.FindViewById<CheckBox>(Android.Resource.Id.Checkbox);
			check.Visibility = ViewStates.Gone;

			view.SetPadding(5, 0, 0, 0);
			text.Background = _listItemBackground.GetConstantState().NewDrawable();
			text.SetPadding(5, 0, 5, 0);
			text.Text = item.Caption;
			text.Visibility = ViewStates.Visible;
			// An image id of 0 hides the icon. A non-zero id whose cache lookup fails hides it
			// too.
			if(item.ImageId != 0){
				Uri uri;
				if (ApplicationObjectsProvider.Instance.Get<IImageCacheService>().TryFindFromLocalOrServer(item.ImageId, ImageGroup.Toolpath, out uri, Brand.Talrodex))
					ImageHelper.SetUrlDrawable(icon, uri.AbsoluteUri);
				else
					icon.Visibility = ViewStates.Gone;
				// Layout params are applied only in this image branch, so rows whose image id is 0
				// keep the icon params from the layout.
				if (imageLayoutParams != null)
				{
					icon.LayoutParameters = imageLayoutParams;
					return view;
				}
			}
			else
				icon.Visibility = ViewStates.Gone;

			return view;
		}
	}
}
