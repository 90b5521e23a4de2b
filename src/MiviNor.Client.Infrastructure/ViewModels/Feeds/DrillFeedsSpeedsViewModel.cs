/*
 * Keeps a drilling feeds-and-speeds screen in step with its model. The feed, speed and coolant
 * picked in the view are written straight through to ModelInfo. When the model reports DataReady,
 * this class copies the model's values back into its fields and re-raises every bound property.
 * The two recalculate handlers copy the entered feed and speed values onto the model's ranges
 * before the model recomputes, so both ranges must already be set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;
using MiviNor.Enumerations.Pub;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    public class DrillFeedsSpeedsViewModel : FeedsSpeedsViewModel<IFeedAndSpeedDrillModel>, IFeedsAndSpeedsWithCoolantCombobox
    {
        private IFeedAndSpeedRange _feed;
        private IFeedAndSpeedRange _speed;
        private IList<Coolant> _coolants;
        private Coolant _selectedCoolant;

        public IFeedAndSpeedRange Feed
        {
            get { return _feed; }
            set
            {
                // The field is interface-typed, so this comparison is by reference. Assigning the
                // same range object again neither writes to the model nor raises a change.
                if (_feed != value)
                {
                    _feed = value;
                    ModelInfo.Feed = _feed;
                    RaisePropertyChanged(() => Feed);
                }
            }
        }

        public IFeedAndSpeedRange Speed
        {
            get { return _speed; }
            set
            {
                if (_speed != value)
                {
                    _speed = value;
                    ModelInfo.Speed = _speed;
                    RaisePropertyChanged(() => Speed);
                }
            }
        }

        public Coolant SelectedCoolant
        {
            get { return _selectedCoolant; }
            set
            {
                if (_selectedCoolant != value)
                {
                    _selectedCoolant = value;
                    // The model is updated before the change is raised, so a listener that reads
                    // ModelInfo.Coolant in its handler already sees the new value.
                    ModelInfo.Coolant = value;
                    RaisePropertyChanged(() => SelectedCoolant);
                }
            }
        }

        public IList<Coolant> Coolants => _coolants;

        public DrillFeedsSpeedsViewModel(IToolAssembly assembly) : base(assembly)
        {
        }

        protected override void RefreshModelInput()
        {
            base.RefreshModelInput();
            UpdateFeedsAndSpeedsUnit();
            RaisePropertyChanged(() => Feed);
            RaisePropertyChanged(() => Speed);
            RaisePropertyChanged(() => Coolants);
            RaisePropertyChanged(() => SelectedCoolant);
        }

        protected override void CheckAndHighlightOutOfRangeParameters()
        {
            base.CheckAndHighlightOutOfRangeParameters();

            // Both ranges must exist before either is checked; if one of them is null, neither is
            // checked.
            if (ModelInfo.Speed == null || ModelInfo.Feed == null)
            {
                return;
            }

            CheckFeedAndSpeedRange(ModelInfo.Speed);
            CheckFeedAndSpeedRange(ModelInfo.Feed);
        }

        protected override void HandleModelInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.HandleModelInfoPropertyChanged(sender, e);

            // Only a DataReady change whose new value is true reloads the fields. Any other model
            // notification stops after the base handler.
            if ((e.PropertyName != "DataReady") || !ModelInfo.DataReady)
            {
                return;
            }

            // The fields are set directly instead of through the setters, so the loaded values are
            // not written back to ModelInfo. RefreshModelInput then raises the notifications.
            _feed = ModelInfo.Feed;
            _speed = ModelInfo.Speed;
            _selectedCoolant = ModelInfo.Coolant;
            _coolants = ModelInfo.Coolants;

            RefreshModelInput();
        }


        private void UpdateFeedsAndSpeedsUnit()
        {
        }

        public void RecalculatePartialAllFeedsSpeeds(object obj = null, RoutedEventArgs args = null)
        {
            // Throws if Speed, Feed or either of the model's ranges is null. The optional
            // parameters let code call this without a routed event.
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.Feed.Value = Feed.Value;
            ModelInfo.RecalculatePartialFeedsSpeeds();
        }

        public void RecalculateFullAllFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.Feed.Value = Feed.Value;

            ModelInfo.RecalculateFullFeedsSpeeds();
        }
    }
}
