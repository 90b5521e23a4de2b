/*
 * Enables or disables a view and dims it, or chosen children, to show the state.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;

namespace MiviNor.UI.Droid.Infrastructure
{
	public static class ButtonHelper
	{
		private const float DisabledAlpha = 0.35f;

		public static void SetViewEnabled(this View view, bool enabled, IEnumerable<int> viewsToSetAlpha = null)
		{
			if(view == null)
				return;

			view.Enabled = enabled;
			var parent = view as ViewGroup;
			// For a group, only the first ImageView and the first TextView directly inside it are
			// dimmed, plus any listed ids found anywhere below it. The group's own alpha is left
			// alone.
			if(parent != null)
			{
				SetEnabled<ImageView>(parent);
				SetEnabled<TextView>(parent);

				if(viewsToSetAlpha != null)
				{
					foreach(var childToSetAlpha in viewsToSetAlpha)
					{
						var childToSetAlphaView = view.FindViewById(childToSetAlpha);
						if(childToSetAlphaView != null)
							childToSetAlphaView.Alpha = enabled ? 1f : DisabledAlpha;
					}
				}
			}
			else
				view.Alpha = enabled ? 1f : DisabledAlpha;
		}

		private static void SetEnabled<TView>(ViewGroup view) where TView : View
		{
			var iv = FindChild<TView>(view);
			if(iv == null)
				return;
			if(view.Enabled)
				iv.Alpha = 1;
			else
				iv.Alpha = DisabledAlpha;
		}

		/// <summary>
		/// Searches direct children only, in order, returning the first of the given type or null.
		/// </summary>
		public static TChild FindChild<TChild>(ViewGroup container) where TChild : View
		{
			for(int i = 0; i < container.ChildCount; i++)
			{
				var child = container.GetChildAt(i);
				if(child is TChild)
					return child as TChild;
			}

			return null;
		}
	}
}
