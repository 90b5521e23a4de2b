/*
 * Mirrors a turning model's workpiece diameter, depth of cut, feed, speed and a recommendation
 * text as bindable properties. When the model reports DataReady as true, the view model takes
 * those values into its own fields, chooses the insert-only or insert-and-holder recommendation,
 * and raises change notifications for all of them in one pass. The setters write each change back
 * to the model. The two recalculate handlers push the bound range values into the model before
 * asking it to recalculate fully or partially.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core.Helpers;
using MiviNor.Interface;
using System.ComponentModel;
using System.Windows;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    public class TurningFeedsSpeedsViewModel : FeedsSpeedsViewModel<IFeedAndSpeedTurningModel>, IFeedsAndSpeedsWithRecommendation, INotifyPropertyChanged, IFeedsAndSpeedsWithWorkpieceDiameter
    {
        #region Constructors

        public TurningFeedsSpeedsViewModel(IToolAssembly assembly)
            : base(assembly) { }

        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Checks the validity of parameters.
        /// </summary>
        protected override void CheckAndHighlightOutOfRangeParameters()
        {
            // The base checks run first. The early return below skips all three range checks when
            // any one of the values is missing.
            base.CheckAndHighlightOutOfRangeParameters();

            // Can only check feed and speed if have values to verify.
            if (ModelInfo.Speed == null || ModelInfo.DepthOfCut == null || ModelInfo.Feed == null)
            {
                return;
            }

            // Check speed, feed and depth of cut.
            CheckFeedAndSpeedRange(ModelInfo.Speed, null);
            CheckFeedAndSpeedRange(ModelInfo.Feed, null);
            CheckFeedAndSpeedRange(ModelInfo.DepthOfCut, Resource.DepthOfCutAp);
        }

        /// <summary>
        /// Refreshes the feeds speeds parameters.
        /// </summary>
        protected override void RefreshModelInput()
        {
            base.RefreshModelInput();
            UpdateFeedsAndSpeedsUnit();

            // The property notifications follow the unit update. The ranges are then refreshed
            // with null-conditional calls because the fields stay null until the model first
            // reports DataReady.
            RaisePropertyChanged(() => WorkpieceDiameter);
            RaisePropertyChanged(() => Feed);
            RaisePropertyChanged(() => Speed);
            RaisePropertyChanged(() => DepthOfCut);
            RaisePropertyChanged(() => Recommendation);

            _speed?.Refresh();
            _feed?.Refresh();
            _depthOfCut?.Refresh();
        }

        /// <summary>
        /// Handle the change notify on the properties the information model that affect the view model.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        protected override void HandleModelInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.HandleModelInfoPropertyChanged(sender, e);

            // Other property names, and DataReady turning false, change nothing here, so the local
            // fields only resync when data becomes ready.
            if (e.PropertyName != "DataReady" || !ModelInfo.DataReady)
            {
                return;
            }

            // The fields are assigned directly rather than through the setters, so nothing is
            // written back to the model and no per-property event fires; RefreshModelInput
            // announces everything afterwards.
            _workpieceDiameter = ModelInfo.WorkpieceDiameter;
            _depthOfCut = ModelInfo.DepthOfCut;
            _feed = ModelInfo.Feed;
            _speed = ModelInfo.Speed;

            // The recommendation is computed before the refresh so that the Recommendation
            // notification raised there carries the new text.
            UpdateRecommendation();

            RefreshModelInput();
        }

        /// <summary>
        /// Update the Recommendation
        /// </summary>
        private void UpdateRecommendation()
        {
            _recommendation = ModelInfo.IsInsertOnly
                    ? ModelInfo.GetInsertOnlyTurningRecommendation()
                    : ModelInfo.GetInsertAndHolderTurningRecommendation();
        }

        /// <summary>
        /// Update the Units for the feed and speeds.
        /// </summary>
        private void UpdateFeedsAndSpeedsUnit()
        {
        }

        /// <summary>
        /// The routed-event signature lets this be wired directly to a UI event. It reads Value
        /// from the bound ranges, so it relies on DataReady having filled them first.
        /// </summary>
        public void RecalculateFullAllFeedsSpeeds(object o, RoutedEventArgs args)
        {
            // The entered values are copied into the model before the call, so the recalculation
            // starts from what the user typed.
            ModelInfo.DepthOfCut.Value = DepthOfCut.Value;
            ModelInfo.Feed.Value = Feed.Value;
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.RecalculateFullFeedsSpeeds();
        }

        /// <summary>
        /// This does the same as the full variant but ends with the model's partial recalculation.
        /// </summary>
        public void RecalculatePartialAllFeedsSpeeds(object o, RoutedEventArgs args)
        {
            ModelInfo.DepthOfCut.Value = DepthOfCut.Value;
            ModelInfo.Feed.Value = Feed.Value;
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.RecalculatePartialFeedsSpeeds();
        }

        #endregion //Methods

        #region Properties

        public IFeedAndSpeedRange DepthOfCut
        {
            get => _depthOfCut;
            set
            {
                // The == here compares references, so assigning the same instance does nothing,
                // while a different instance holding equal values is still written through.
                if (_depthOfCut == value)
                {
                    return;
                }

                _depthOfCut = value;
                ModelInfo.DepthOfCut = _depthOfCut;
                RaisePropertyChanged(() => DepthOfCut);
            }
        }

        public IFeedAndSpeedRange Speed
        {
            get => _speed;
            set
            {
                if (_speed == value)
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
                if (_feed == value)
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
            get => _workpieceDiameter;
            set
            {
                // The comparison uses the unrounded input, so a value that differs only beyond the
                // places kept by ToFixedNumberPlaces still passes and is stored rounded.
                if (value == _workpieceDiameter)
                {
                    return;
                }

                _workpieceDiameter = value.ToFixedNumberPlaces(Unit);
                ModelInfo.WorkpieceDiameter = _workpieceDiameter;
                RaisePropertyChanged(() => WorkpieceDiameter);
            }
        }

        /// <summary>
        /// This is read-only; it changes only in UpdateRecommendation and is announced by
        /// RefreshModelInput.
        /// </summary>
        public string Recommendation => _recommendation;

        #endregion //Properties

        #region Fields

        /// <summary>
        /// These fields hold the view-side state, filled from the model on DataReady or from the
        /// setters.
        /// </summary>
        private decimal _workpieceDiameter;
        private IFeedAndSpeedRange _feed;
        private IFeedAndSpeedRange _speed;
        private IFeedAndSpeedRange _depthOfCut;

        private string _recommendation;

        #endregion //Fields
    }
}
