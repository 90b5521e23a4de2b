using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;

namespace MiviNor.AndroidViews
{
	/// <summary>
	/// A text field for a password: its characters are masked, and the keyboard offers no
	/// suggestions for it.
	/// </summary>
	public class PasswordEditText : EditText
	{
		protected PasswordEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public PasswordEditText(Context context) : this(context, null)
		{
		}

		public PasswordEditText(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
		}
	}
}
