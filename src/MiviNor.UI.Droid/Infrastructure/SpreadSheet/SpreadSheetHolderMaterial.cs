/*
 * Shows a row of letter badges, one per material, inside the cell's LinearLayout. Child views are
 * reused across binds: surplus children are removed, missing ones are inflated, and then every
 * child is restyled from its material. The active state picks black or gray for both the text and
 * a 1 dp border, and the fill color comes from MaterialColorHelper. Tapping a badge shows its
 * supported items as a tooltip.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.ProductView;
using Color = Android.Graphics.Color;


namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
	internal class SpreadSheetHolderMaterial : SpreadSheetHolder<MaterialCellModel>
	{
		private readonly LayoutInflater _inflater;

		public SpreadSheetHolderMaterial(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{ }
		
		public SpreadSheetHolderMaterial(View itemView, IRowEventsCallback parent) : base(itemView, parent)
		{
			_inflater = LayoutInflater.From(ItemView.Context);
		}

		public LinearLayout Layout => (LinearLayout) ItemView;

		protected override void BindCell(MaterialCellModel model)
		{
			// Trims from the end until the child count matches the number of materials.
			while (Layout.ChildCount > model.Materials.Count)
			{
				// The handler is detached before removal so a discarded view keeps no reference to
				// this holder.
				Layout.GetChildAt(Layout.ChildCount - 1).Click -= OnClick;
				Layout.RemoveViewAt(Layout.ChildCount - 1);
			}

			while (Layout.ChildCount < model.Materials.Count)
			{
				// Inflating with a root attaches the new view as Layout's last child, which is why
				// the next line can read it at ChildCount - 1.
				_inflater.Inflate(Resource.Layout.m_view_spreadsheet_material_cell, Layout);
				Layout.GetChildAt(Layout.ChildCount - 1).Click += OnClick;
			}
			
			for (var i = 0; i < model.Materials.Count; i++)
			{
				var text = (TextView)Layout.GetChildAt(i);
				text.Text = model.Materials[i].Letter;
				// OnClick reads this tag back as a string for the tooltip.
				text.Tag = model.Materials[i].SupportedItems;
				// Mutate gives this view its own drawable state, so the stroke and color set here
				// do not bleed into other badges. The background must be a GradientDrawable.
				var background = (GradientDrawable)text.Background.Mutate();
				var termsColor = (model.Materials[i].IsActive) ? MiviNor.CommonMobile.Models.Color.Black : MiviNor.CommonMobile.Models.Color.Gray;
				var textColor = termsColor.ToAndroidColor();
				text.SetTextColor(textColor);
				background.SetStroke(ViewHelper.DpToPx(1), textColor);
				background.SetColor((int)MaterialColorHelper.ColorForMaterial(model.Materials[i]).ToAndroidColor());
			}
		}

		private void OnClick(object sender, EventArgs eventArgs)
		{
			var view = (View)sender;
			// A null tag means there is nothing to show, so no tooltip appears.
			if (view.Tag != null)
			{
				TooltipHelper.ShowTooltip((string)view.Tag, view, GravityFlags.Bottom, 2000).AndDoNothing();
			}
		}
	}
}
