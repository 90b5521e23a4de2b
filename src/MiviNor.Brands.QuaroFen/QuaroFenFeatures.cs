/*
 * Gives the QuaroFen brand a feature set that adds nothing to DefaultFeatures.
 */
using MiviNor.Brands.Remote;

namespace MiviNor.Brands.QuaroFen
{
	public class QuaroFenFeatures : DefaultFeatures
	{
		public QuaroFenFeatures()
		{
		}
	}
}
