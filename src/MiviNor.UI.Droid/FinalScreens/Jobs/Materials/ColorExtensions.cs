/*
 * Converts a mobile model color into an Android color built from its red, green and blue channels.
 */
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;

namespace MiviNor.UI.Droid.FinalScreens.Jobs.Materials
{
	public static class ColorExtensions
	{
		public static Android.Graphics.Color ToAndroidColor(this CommonMobile.Models.Color color)
		{
			return new Android.Graphics.Color(color.R, color.G, color.B);
		}
	}
}
