using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace MiviNor.UI.Droid.Infrastructure.Controls
{
	/// <summary>
	/// A spinner that raises SpinnerClick when a tap opens its list, before the list shows, so
	/// the model can start editing.
	/// </summary>
	public class SpinnerEx : Spinner
	{
		protected SpinnerEx(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public SpinnerEx(Context context) : base(context)
		{
		}

		public SpinnerEx(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler SpinnerClick;

		public override bool PerformClick()
		{
			SpinnerClick?.Invoke(this, EventArgs.Empty);
			return base.PerformClick();
		}
	}
}
