using System;
using System.Drawing;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.DataContractsInterface;
using MiviNor.UI.Droid.Infrastructure;
using Color = Android.Graphics.Color;

namespace MiviNor.UI.Droid.FinalScreens.Materials
{
	/// <summary>
	/// Default material label provider.
	/// </summary>
	internal class MaterialLabelProvider
	{
		/// <summary>
		/// Gets label field to display as a label for a base part.
		/// </summary>
		/// <param name="material">Material.</param>
		public static View GetLabel(MaterialItem material)
		{
			// The view is built detached; the caller must add it to a parent that accepts
			// LinearLayout.LayoutParams.
			TextView view = CreateView();

			DecorateLabel(view, material);

			return view;
		}

		/// <summary>
		/// Gets label field to display as a label for a base part.
		/// </summary>
		/// <param name="materialGroup">Material group.</param>
		public static View GetLabel(string materialGroup)
		{
			var view = CreateView();

			DecorateLabel(view, materialGroup);

			return view;
		}

		private static TextView CreateView()
		{
			var view = new TextView(MainActivity.Instance);

			view.SetTextColor(Color.Black);

			var margin = ViewHelper.DpToPx(2);

			view.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewHelper.DpToPx(18))
			{
				LeftMargin = margin,
				RightMargin = margin
			};

			view.SetMinimumWidth(ViewHelper.DpToPx(24));

			return view;
		}

		public static void DecorateLabel(TextView view, MaterialItem material)
		{
			DecorateLabel(view, material.Color.ToArgb(), material.Group);
		}

		public static void DecorateLabel(TextView view, string materialGroup)
		{
			// A null or empty group hides the label instead of drawing an empty box, so the later
			// null check in this method never matches.
			if (string.IsNullOrEmpty(materialGroup))
			{
				view.Visibility = ViewStates.Gone;

				return;
			}

			view.Visibility = ViewStates.Visible;

			int colorInt;
			if (string.IsNullOrEmpty(materialGroup) || materialGroup == "-")
			{
				colorInt = Color.White.ToArgb();
			}
			else if (MaterialColorHelper.Colors.ContainsKey(materialGroup.Substring(0, 1)))
			{
				colorInt = ToColorInt(MaterialColorHelper.Colors[materialGroup.Substring(0, 1)]);
			}
			else
			{
				colorInt = Color.White.ToArgb();
			}

			// The text shown is upper-cased, but the color lookup above uses the group as given,
			// so a lower-case first letter can miss the table.
			DecorateLabel(view, colorInt, materialGroup.ToUpper());
		}

		private static void DecorateLabel(TextView view, int colorInt, string code)
		{
			view.Text = code;

			// because it's an object, it may be reused, so we need to set some props once again.
			if (view.Background as GradientDrawable == null)
			{
				var gradientDrawable = new GradientDrawable();

				gradientDrawable.SetStroke(ViewHelper.DpToPx(1), Color.Black);

				view.Background = gradientDrawable;

				var padding = ViewHelper.DpToPx(2);

				view.SetPadding(padding, 0, padding, 0);
			}

			((GradientDrawable) view.Background).SetColor(colorInt);

			view.Gravity = GravityFlags.Center;

			// Codes longer than two characters get a smaller font so they fit the 18 dp label
			// height, e.g. "ABC" at 12 sp, "AB" at 14 sp.
			view.TextSize = (code.Length > 2) ? 12 : 14;
		}

		/// <summary>
		/// Gets the width of a text in a view.
		/// Works correctly only if you execute it AFTER the parent is built.
		/// </summary>
		/// <returns>The text width.</returns>
		/// <param name="textView">Text view.</param>
		/// <param name="text">text that would drawn inside the label.</param>
		public static int GetTextWidth(TextView textView, string text)
		{
			Paint p = new Paint();
			Rect bounds = new Rect();
			p.SetTypeface(textView.Typeface);
			p.TextSize = textView.TextSize;
			p.GetTextBounds(text, 0, text.Length, bounds);

			return bounds.Width();
		}

		/// <summary>
		/// Builds an opaque ARGB int; alpha is forced to 0xFF, e.g. R=255, G=128, B=0 gives
		/// 0xFFFF8000.
		/// </summary>
		private static int ToColorInt(CommonMobile.Models.Color modelColor)
		{
			return (int) (0xff000000 | modelColor.R << 16 | modelColor.G << 8 | modelColor.B);
		}
	}
}
