/*
 * Keeps a reamer's feed and speed ranges in step between the screen and the feed-and-speed model.
 * Setting Feed or Speed stores the range and hands the same object to the model. When the model
 * reports DataReady, the ranges are taken back from it without writing through, and
 * RefreshModelInput raises both properties and refreshes the ranges. Out-of-range checking covers
 * speed, then feed, and runs only when the model has both.
 */
using System.ComponentModel;
using System.Windows;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    /// <summary>
    /// View model for the reamer screen: feed and speed, each written through to the model.
    /// </summary>
    public class ReamerFeedsSpeedsViewModel : FeedsSpeedsViewModel<IFeedAndSpeedReamerModel>
    {
        private IFeedAndSpeedRange _feed;
        private IFeedAndSpeedRange _speed;

        public IFeedAndSpeedRange Feed
        {
            get => _feed;
            set
            {
                // Identity decides, not value: setting the same range object again raises nothing
                // and leaves the model alone, while a different object with equal values still
                // counts as a change.
                if (ReferenceEquals(_feed, value))
                {
                    return;
                }

                _feed = value;
                ModelInfo.Feed = _feed;
                RaisePropertyChanged(() => Feed);
            }
        }

        public IFeedAndSpeedRange Speed
        {
            get => _speed;
            set
            {
                if (ReferenceEquals(_speed, value))
                {
                    return;
                }

                _speed = value;
                ModelInfo.Speed = _speed;
                RaisePropertyChanged(() => Speed);
            }
        }

        public ReamerFeedsSpeedsViewModel(IToolAssembly assembly) : base(assembly)
        {
        }

        protected override void CheckAndHighlightOutOfRangeParameters()
        {
            base.CheckAndHighlightOutOfRangeParameters();

            // If either range is missing, both checks are skipped, so a model with only a speed
            // gets no range check here.
            if (ModelInfo.Speed == null || ModelInfo.Feed == null)
            {
                return;
            }

            CheckFeedAndSpeedRange(ModelInfo.Speed);
            CheckFeedAndSpeedRange(ModelInfo.Feed);
        }

        protected override void RefreshModelInput()
        {
            base.RefreshModelInput();
            RaisePropertyChanged(() => Feed);
            RaisePropertyChanged(() => Speed);
            // Null-conditional because a range can still be unset before the model's data is
            // ready.
            _feed?.Refresh();
            _speed?.Refresh();
        }

        /// <summary>
        /// The fields follow the model only when its data becomes ready.
        /// </summary>
        protected override void HandleModelInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.HandleModelInfoPropertyChanged(sender, e);

            if (e.PropertyName != "DataReady" || !ModelInfo.DataReady)
            {
                return;
            }

            // The backing fields are written rather than the properties, so the model's own ranges
            // are not assigned back to it.
            _feed = ModelInfo.Feed;
            _speed = ModelInfo.Speed;
            RefreshModelInput();
        }

        /// <summary>
        /// The screen's values are copied into the model's ranges, from which the model recalculates.
        /// </summary>
        public void RecalculatePartialAllFeedsSpeeds(object o, RoutedEventArgs args)
        {
            // The view model's and the model's speed and feed must all be set here, or this throws
            // a NullReferenceException.
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.Feed.Value = Feed.Value;
            ModelInfo.RecalculatePartialFeedsSpeeds();
        }

        public void RecalculateFullAllFeedsSpeeds(object o, RoutedEventArgs args)
        {
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.Feed.Value = Feed.Value;
            ModelInfo.RecalculateFullFeedsSpeeds();
        }
    }
}
