/*
 * Backs a rotating-boring feeds-and-speeds screen. Depth of cut, feed, speed and workpiece
 * diameter set in the view are written through to ModelInfo. When the model reports DataReady as
 * true, the values are reloaded into the backing fields, the recommendation text is recomputed and
 * every bound property is re-raised. Each refresh also gives the depth-of-cut range the current
 * unit caption. Range checking and both recalculate handlers need all three ranges present; the
 * handlers copy the entered values onto the model's ranges before the model recomputes.
 */
using System.ComponentModel;
using System.Windows;
using MiviNor.Common.Core.Helpers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    public class RotatingBoringFeedsSpeedsViewModel : FeedsSpeedsViewModel<IFeedAndSpeedRotatingBoringModel>, IFeedsAndSpeedsWithRecommendation, INotifyPropertyChanged, IFeedsAndSpeedsWithWorkpieceDiameter
    {
        private decimal _workpieceDiameter;
        private IFeedAndSpeedRange _feed;
        private IFeedAndSpeedRange _speed;
        private IFeedAndSpeedRange _depthOfCut;
        private string _recommendation;

        public IFeedAndSpeedRange DepthOfCut
        {
            get { return _depthOfCut; }
            set
            {
                if (_depthOfCut != value)
                {
                    _depthOfCut = value;
                    ModelInfo.DepthOfCut = _depthOfCut;
                    RaisePropertyChanged(() => DepthOfCut);
                }
            }
        }

        public IFeedAndSpeedRange Speed
        {
            get => _speed;
            set
            {
                // Reassigning the same range object is ignored. A different object replaces the
                // model's range and raises Speed.
                if (ReferenceEquals(_speed, value))
                {
                    return;
                }

                _speed = value;
                ModelInfo.Speed = _speed;
                RaisePropertyChanged(() => Speed);
            }
        }

        public IFeedAndSpeedRange Feed
        {
            get => _feed;
            set
            {
                if (ReferenceEquals(_feed, value))
                {
                    return;
                }

                _feed = value;
                ModelInfo.Feed = _feed;
                RaisePropertyChanged(() => Feed);
            }
        }

        public decimal WorkpieceDiameter
        {
            get { return _workpieceDiameter; }
            set
            {
                // The incoming value is compared before ToFixedNumberPlaces converts it with the
                // current Unit. A value that differs from the stored one only in ways the helper
                // changes still gets past this check, is stored in its converted form, and raises
                // a change.
                if (value == _workpieceDiameter)
                {
                    return;
                }

                _workpieceDiameter = value.ToFixedNumberPlaces(Unit);
                ModelInfo.WorkpieceDiameter = _workpieceDiameter;

                RaisePropertyChanged(() => WorkpieceDiameter);
            }
        }

        public string Recommendation => _recommendation;


        public RotatingBoringFeedsSpeedsViewModel(IToolAssembly assembly) : base(assembly)
        {
        }

        protected override void CheckAndHighlightOutOfRangeParameters()
        {
            base.CheckAndHighlightOutOfRangeParameters();
            // If any of the three ranges is null, all three checks are skipped. Depth of cut is
            // also passed the DepthOfCutAp resource string; feed and speed are not.
            if (ModelInfo.Speed == null || ModelInfo.DepthOfCut == null || ModelInfo.Feed == null)
            {
                return;
            }

            CheckFeedAndSpeedRange(ModelInfo.Speed);
            CheckFeedAndSpeedRange(ModelInfo.Feed);
            CheckFeedAndSpeedRange(ModelInfo.DepthOfCut, Resource.DepthOfCutAp);
        }

        protected override void RefreshModelInput()
        {
            base.RefreshModelInput();

            // UpdateFeedsAndSpeedsUnit leaves the caption unset while DepthOfCut is null. The
            // Refresh calls below tolerate null.
            UpdateFeedsAndSpeedsUnit();
            RaisePropertyChanged(() => WorkpieceDiameter);
            RaisePropertyChanged(() => Feed);
            RaisePropertyChanged(() => Speed);
            RaisePropertyChanged(() => DepthOfCut);
            RaisePropertyChanged(() => Recommendation);
            _speed?.Refresh();
            _feed?.Refresh();
            _depthOfCut?.Refresh();
        }

        protected override void HandleModelInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.HandleModelInfoPropertyChanged(sender, e);

            if ((e.PropertyName != "DataReady") || !ModelInfo.DataReady)
            {
                return;
            }

            // The backing fields are set directly so the reload does not write back to the model.
            // UpdateRecommendation runs before RefreshModelInput so that the raised Recommendation
            // change carries the new text.
            _workpieceDiameter = ModelInfo.WorkpieceDiameter;
            _depthOfCut = ModelInfo.DepthOfCut;
            _feed = ModelInfo.Feed;
            _speed = ModelInfo.Speed;

            UpdateRecommendation();
            RefreshModelInput();
        }

        private void UpdateRecommendation()
        {
            // ModelInfo.IsInsertOnly chooses between the insert-only and the insert-and-holder
            // turning recommendation. The text is recomputed only on a DataReady reload.
            _recommendation = ModelInfo.IsInsertOnly ? ModelInfo.GetInsertOnlyTurningRecommendation() : ModelInfo.GetInsertAndHolderTurningRecommendation();
        }

        private void UpdateFeedsAndSpeedsUnit()
        {
            if (DepthOfCut != null)
            {
                DepthOfCut.Units = UnitCaption;
            }
        }

        public void RecalculateFullAllFeedsSpeeds(object o, RoutedEventArgs args)
        {
            // All three view-model ranges and all three model ranges must be non-null, or this
            // throws before the model recalculates.
            ModelInfo.DepthOfCut.Value = DepthOfCut.Value;
            ModelInfo.Feed.Value = Feed.Value;
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.RecalculateFullFeedsSpeeds();
        }

        public void RecalculatePartialAllFeedsSpeeds(object o, RoutedEventArgs args)
        {
            // Same copy order as the full variant; only the model call at the end differs.
            ModelInfo.DepthOfCut.Value = DepthOfCut.Value;
            ModelInfo.Feed.Value = Feed.Value;
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.RecalculatePartialFeedsSpeeds();
        }
    }
}
