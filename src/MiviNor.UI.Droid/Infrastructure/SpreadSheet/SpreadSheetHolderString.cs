/*
 * Binds a plain text cell whose item view is itself the TextView. Binding sets the line limit from
 * the parent's height mode, then the text, weight and alignment. Later model changes to
 * StringValue or IsBold update the view without a full rebind.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.ComponentModel;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Presenters.ProductView;
using GravityFlags = Android.Views.GravityFlags;
using Math = System.Math;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
	internal class SpreadSheetHolderString : SpreadSheetHolder<StringCellModel>
	{
		public SpreadSheetHolderString(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public SpreadSheetHolderString(View itemView, IRowEventsCallback parent) : base(itemView, parent)
		{
			OnPropertyChangedEventHandler = OnModelPropertyChange;
		}

		public TextView TextView => (TextView) ItemView;

		protected override TextView SelectableTextView => TextView;
		protected override void BindCell(StringCellModel model)
		{
			// -2 is ViewGroup.LayoutParams WRAP_CONTENT. A wrap-content parent lets the text grow
			// to 100 lines. A fixed-height parent, or no parent yet, limits it to 2 lines.
			if (TextView.Parent != null && ((ViewGroup)TextView.Parent).LayoutParameters.Height == -2)
			{
				TextView.SetMaxLines(100);
			}
			else
			{
				TextView.SetMaxLines(2);
			}

			TextView.Text = model.StringValue;
			TextView.SetTypeface(null,(model.IsBold) ? TypefaceStyle.Bold : TypefaceStyle.Normal);
			// Gravity is built from the model's alignment through ViewHelper.ToGravity, with
			// CenterVertical passed along.
			TextView.Gravity = ViewHelper.ToGravity(model.TextAlignment, GravityFlags.CenterVertical);
		}

		private void OnModelPropertyChange(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(StringCellModel.StringValue))
			{
				TextView.Text = Model.StringValue;
			}
			if (e.PropertyName == nameof(StringCellModel.IsBold))
			{
				TextView.SetTypeface(null, (Model.IsBold) ? TypefaceStyle.Bold : TypefaceStyle.Normal);
			}
		}
	}
}
