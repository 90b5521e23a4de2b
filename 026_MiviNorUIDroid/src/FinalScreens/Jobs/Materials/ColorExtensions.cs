using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.View_Models.Assemblies.ChamferEndModificationConeSharp;
using MiviNor.Client.Infrastructure.View_Models.Assemblies.ChamferEndModificationHole;
using MiviNor.Client.Infrastructure.View_Models.Assemblies.ChamferEndModificationSurface;
using MiviNor.Client.Infrastructure.View_Models.Assemblies.ChamferEndModificationThreading;
using MiviNor.Client.Infrastructure.View_Models.Assemblies.Segments;
using MiviNor.CommonMobile.Models.Assemblies.Product;
using MiviNor.CommonMobile.Utilities;

namespace MiviNor.UI.Droid.FinalScreens.Jobs.Materials
{
	public static class ColorExtensions
	{
		/// <summary>
		/// Converts to an Android color from red, green and blue only; any transparency in the
		/// source color is not carried over.
		/// </summary>
		public static Android.Graphics.Color ToAndroidColor(this CommonMobile.Models.Color color)
		{
			return new Android.Graphics.Color(color.R, color.G, color.B);
		}
	}
}
