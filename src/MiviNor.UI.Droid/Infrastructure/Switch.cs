using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace MiviNor.UI.Droid.Infrastructure
{
	/// <summary>
	/// A switch between two named choices: LeftText shows on the unchecked side and RightText on
	/// the checked side, so exactly one of LeftChecked and RightChecked is true.
	/// </summary>
	public class Switch : Android.Widget.Switch
	{
		protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public Switch(Context context) : base(context)
		{
			Init();
		}

		public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init();
		}

		public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Init();
		}

		public Switch(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			Init();
		}

		private void Init()
		{
			ShowText = true;
			CheckedChange += (sender, e) =>
			{
				LeftCheckedChanged?.Invoke(this, EventArgs.Empty);
				RightCheckedChanged?.Invoke(this, EventArgs.Empty);
			};
		}

		public event EventHandler LeftCheckedChanged;
		public event EventHandler RightCheckedChanged;

		public string LeftText
		{
			get => TextOff;
			set => TextOff = value;
		}

		public string RightText
		{
			get => TextOn;
			set => TextOn = value;
		}

		public bool LeftChecked
		{
			get => !Checked;
			set => Checked = !value;
		}

		public bool RightChecked
		{
			get => Checked;
			set => Checked = value;
		}
	}
}
