/*
 * Adds a read-only recommendation string that raises change notification.
 */
using System.ComponentModel;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    public interface IFeedsAndSpeedsWithRecommendation : INotifyPropertyChanged
    {
        string Recommendation { get; }
    }

}
