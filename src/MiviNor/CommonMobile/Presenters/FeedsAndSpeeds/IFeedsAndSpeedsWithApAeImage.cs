/*
 * Exposes one flag telling a view whether to show the ApAe image.
 */
namespace MiviNor.CommonMobile.Presenters.FeedsAndSpeeds
{
	public interface IFeedsAndSpeedsWithApAeImage
	{
		bool ApAeImageVisible { get; }
	}
}
