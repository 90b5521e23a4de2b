/*
 * Range control contract with a settable refresh flag and a read-only decimal precision.
 */
namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    public interface IFeedsAndSpeedsForRangeControl
    {
        bool CanRefresh { get; set; }
        decimal Precision { get; }
    }
}
