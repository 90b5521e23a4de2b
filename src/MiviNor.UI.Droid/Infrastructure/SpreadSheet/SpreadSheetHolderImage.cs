/*
 * Binds a single image cell. The image view's width comes from its layout height times a cached
 * ratio for the image path, capped at four times the height. The image is then loaded at that size
 * and dimmed when the model is disabled. A change to Enabled updates the dimming without a full
 * rebind. The static HandleClick is shared with the multi-image holder. It runs the model's click
 * task or shows a tooltip, and detaches the click handler until the task finishes.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.ComponentModel;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.ProductView;
using Math = System.Math;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
	internal class SpreadSheetHolderImage : SpreadSheetHolder<ImageCellModel>
	{
		/// <summary>
		/// Caps the image width at this many times the layout height.
		/// </summary>
		private const int WidthMultiplier = 4;
		
		public SpreadSheetHolderImage(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public SpreadSheetHolderImage(View itemView, IRowEventsCallback parent) : base(itemView, parent)
		{
			ImageView = (ImageViewEx) ((ViewGroup)ItemView).GetChildAt(0);
			OnPropertyChangedEventHandler = OnModelPropertyChange;
		}

		public ImageViewEx ImageView { get; }

		protected override void BindCell(ImageCellModel model)
		{
			// Height is the fixed base. For example, a height of 100 px with a cached ratio of 1.5
			// gives 150, while a ratio of 6 gives 600, which is capped to 400.
			var baseWidth = ImageView.LayoutParameters.Height;
			var width = baseWidth;
			var imagePath = model.ImagePath;
			if (imagePath != null && Shared.ImageRatios.Cache.ContainsKey(imagePath))
			{
				width = (int) (width * Shared.ImageRatios.Cache[imagePath]);
			}
			width = Math.Min(width, baseWidth * WidthMultiplier);
			ImageView.LayoutParameters.Width = width;
			var size = new Size(ImageView.LayoutParameters.Width, ImageView.LayoutParameters.Height);

			ImageHelper.SetUrlDrawable(
				ImageView,
				model.ImagePath,
				size,
				false,
				true);

			// Disabled cells are drawn at 0.35 alpha, the same value OnModelPropertyChange
			// applies.
			ImageView.Alpha = (model.Enabled) ? 1f : 0.35f;

			// Removing first means a recycled holder never holds more than one subscription. The
			// handler is attached when the cell is both clickable and enabled, or when it has a
			// tooltip.
			ImageView.Click -= ViewOnClick;
			if ((model.IsClickable && model.Enabled) || !string.IsNullOrEmpty(model.Tooltip))
				ImageView.Click += ViewOnClick;
		}

		private void OnModelPropertyChange(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(ImageCellModel.Enabled)) ImageView.Alpha = (Model.Enabled) ? 1f : 0.35f;
		}

		private void ViewOnClick(object sender, EventArgs eventArgs)
		{
			HandleClick(Model, ImageView, ViewOnClick);
		}

		public static void HandleClick(ImageCellModel model, View clickedView, EventHandler firedClickHandler)
		{
			// A null or disabled model makes the click do nothing.
			if (model != null && model.Enabled)
			{
				if (model.IsClickable)
				{
					// Detaching the fired handler blocks repeated clicks while the click task
					// runs.
					clickedView.Click -= firedClickHandler;
					var clickTask = model.Click();
					// A task that has already completed skips the workflow aggregator. Otherwise
					// the task returned by StartLoading is the one continued below.
					if (clickTask.Status != TaskStatus.RanToCompletion)
					{
						clickTask = Bootstrapper.Container.Resolve<IWorkflowAggregator>().StartLoading(clickTask);
					}
					// ContinueWith without options runs whether the task succeeded, faulted or was
					// cancelled, so the handler is always reattached.
					clickTask.ContinueWith(t =>
					{
						clickedView.Click += firedClickHandler;
					}).AndDoNothing();
				}
				else if (!string.IsNullOrEmpty(model.Tooltip))
				{
					TooltipHelper.ShowTooltip(model.Tooltip, clickedView, GravityFlags.FillHorizontal, 5000).AndDoNothing();
				}
			}
		}
	}
}
