/*
 * Exposes a settable decimal workpiece diameter.
 */
namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    public interface IFeedsAndSpeedsWithWorkpieceDiameter
    {
        decimal WorkpieceDiameter { get; set; }
    }
}
