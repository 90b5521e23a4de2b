/*
 * Reports on every access whether the system setting asks for 24-hour time.
 */
using Android.Text.Format;
using MiviNor.MobilePresenters.Interfaces;
using MiviNor.UI.Droid;

namespace MiviNor.UI.Droid.Infrastructure
{
	public class FormatHelper : IFormatHelper
	{
		public bool Force24HourFormat => DateFormat.Is24HourFormat(Android.App.Application.Context);
	}
}
