using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using MiviNor.Enumerations.Constants;
using LocalizableResource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.UI.Droid.Infrastructure
{
	/// <summary>
	/// Inch on the left, metric on the right; UnitsChanged is raised whenever the side changes,
	/// by a tap or by setting Units.
	/// </summary>
	public class UnitSwitch : Switch
	{
		protected UnitSwitch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public UnitSwitch(Context context) : this(context, null)
		{
		}

		public UnitSwitch(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			LeftText = LocalizableResource.UnitInch;
			RightText = LocalizableResource.UnitMetric;
			RightCheckedChanged += (sender, e) => UnitsChanged?.Invoke(this, EventArgs.Empty);
		}

		public event EventHandler UnitsChanged;

		public Units Units
		{
			get => RightChecked ? Units.Metric : Units.Imperial;
			set => RightChecked = value == Units.Metric;
		}
	}
}
