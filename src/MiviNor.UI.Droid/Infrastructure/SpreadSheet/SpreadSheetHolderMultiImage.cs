/*
 * Binds a cell made of a row of images followed by one text view. The LinearLayout always keeps
 * the text view as its last child, with the model's Count image views before it. The layout is
 * indented by nesting level. A first pass trims or creates image views and sets their widths from
 * the cached image ratios. A second pass loads each image, marks which ones respond to clicks, and
 * dims disabled items. Clicks go through SpreadSheetHolderImage.HandleClick.
 */
using System;
using System.Drawing;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Presenters.ProductView;
using Color = Android.Graphics.Color;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
	internal class SpreadSheetHolderMultiImage : SpreadSheetHolder<MultiImageCellModel>
	{
		/// <summary>
		/// Pixel sizes are computed once from dp values and shared by all instances.
		/// </summary>
		private static readonly int ImageSize = ViewHelper.DpToPx(31);
		private static readonly int Margin = ViewHelper.DpToPx(6);

		public SpreadSheetHolderMultiImage(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public SpreadSheetHolderMultiImage(View itemView, IRowEventsCallback parent) : base(itemView, parent)
		{
			TextView = ItemView.FindViewById<TextView>(Android.Resource.Id.Text1);
		}

		public LinearLayout Layout => (LinearLayout) ItemView;

		public TextView TextView { get; }

		protected override TextView SelectableTextView => TextView;

		protected override void BindCell(MultiImageCellModel model)
		{
			// The layout must end up with Count images plus the trailing text. Removing at index
			// Count drops the first surplus image each time. For example, with 3 images plus text
			// and Count 1, two removals at index 1 leave image 0 and the text.
			while (Layout.ChildCount > model.Count + 1)
			{
				Layout.GetChildAt(model.Count).Click -= ImageViewOnClick;
				Layout.RemoveViewAt(model.Count);
			}

			// For example, nesting level 2 indents by twice NestingLevelWidth.
			var leftPadding = SpreadSheetHolder.NestingLevelWidth * model.NestedLevel;
			Layout.SetPadding(leftPadding, 0, 0, 0);

			for (var i = 0; i < model.Count; i++)
			{
				var width = ImageSize;
				var imagePath = model[i].ImagePath;
				if (imagePath != null && Shared.ImageRatios.Cache.ContainsKey(imagePath))
				{
					width = (int)(width * Shared.ImageRatios.Cache[imagePath]);
				}
				ImageViewEx imageView;
				LinearLayout.LayoutParams params_;

				// Child i is an existing image only when it lies before the trailing text. Reused
				// views get only their width updated.
				if (Layout.ChildCount > i + 1)
				{
					imageView = (ImageViewEx)Layout.GetChildAt(i);
					params_ = (LinearLayout.LayoutParams)imageView.LayoutParameters;
					params_.Width = width;
				}
				else
				{
					imageView = new ImageViewEx(Layout.Context);
					imageView.SetScaleType(ImageView.ScaleType.CenterInside);
					params_ = new LinearLayout.LayoutParams(width, (int) ImageSize);
					// Only the first image gets a left margin, and every image gets a right
					// margin.
					params_.SetMargins((i == 0) ? (int) Margin : 0, 0, (int) Margin, 0);
					params_.Gravity = GravityFlags.Center;
					// Inserting at ChildCount - 1 keeps the text view last.
					Layout.AddView(imageView, Layout.ChildCount - 1, params_);
					imageView.Click += ImageViewOnClick;
				}
			}

			TextView.Visibility = string.IsNullOrEmpty(model.StringValue) ? ViewStates.Gone : ViewStates.Visible;
			TextView.Text = model.StringValue;

			for (var i = 0; i < model.Count; i++)
			{
				var imageView = (ImageViewEx)Layout.GetChildAt(i);
				var size = new Size(imageView.LayoutParameters.Width, (int) ImageSize);

				// Clearing the bitmap for a blank path stops a recycled view from showing its
				// previous image.
				if (string.IsNullOrWhiteSpace(model[i].ImagePath))
				{
					imageView.SetImageBitmap(null);
				}
				else
				{
					ImageHelper.SetUrlDrawable(
						imageView,
						model[i].ImagePath,
						size,
						false,
						true);
				}

				// The tag stores the item index for ImageViewOnClick. A null tag makes that image
				// ignore clicks.
				if ((model[i].IsClickable && model[i].Enabled) || !string.IsNullOrEmpty(model[i].Tooltip))
					imageView.Tag = i;
				else
					imageView.Tag = null;
				imageView.Alpha = model[i].Enabled ? 1f : 0.35f;
			}
		}

		private void ImageViewOnClick(object sender, EventArgs e)
		{
			var imageView = (ImageView) sender;
			if (imageView.Tag == null)
				return;
			// Passing this same handler lets HandleClick detach and later reattach exactly the
			// subscription that fired.
			SpreadSheetHolderImage.HandleClick(Model[(int) imageView.Tag], imageView, ImageViewOnClick);
		}
	}
}
