/*
 * Lists where a brand choice was requested from, and the four titles that a brand-choosing view
 * model must provide.
 */
namespace MiviNor.CommonMobile.Presenters.BrandChoosing
{
    using MiviNor.Enumerations.Enum;

    public enum BrandChoiceCaller
    {
        Launch,
        SplashScreen,
        MainScreen,
        IgnoreModelChanges
    }

    public interface ICloudRecentComingSoonViewModel
    {
            string PleaseSelectTitle { get; }

            string ComingSoonTitle { get; }

            string RecentTitle { get; }

            string CloudTitle { get; }
    }
}
