/*
 * Backs a tapping feeds-and-speeds screen with an application-type combo box and a speed range.
 * The selected application lives in ModelInfo and is read back from it. The application list is
 * cached from the model at construction and replaced when the model reports a new list. The speed
 * range reaches the model only while CanRefresh allows, and every model property change reloads
 * the speed and re-raises the bound properties.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Resources;
using System.Windows;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;
using MiviNor.Enumerations.Pub;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    public class TapFeedsSpeedsViewModel : FeedsSpeedsViewModel<IFeedAndSpeedTapModel>, IFeedsAndSpeedsWithApplicationCombobox
    {
        private FeedSpeedApplicationType _selectedApplication;
        private Dictionary<FeedSpeedApplicationType, string> _applications;
        private IFeedAndSpeedRange _speed;

        public FeedSpeedApplicationType SelectedApplication
        {
            // The getter reads the model, so after a refresh the combo box follows
            // ModelInfo.ApplicationType. The setter compares against the model's current value.
            get => ModelInfo.ApplicationType;
            set
            {
                if (ModelInfo.ApplicationType != value)
                {
                    _selectedApplication = value;
                    ModelInfo.ApplicationType = _selectedApplication;
                    RaisePropertyChanged(() => SelectedApplication);
                }
            }
        }

        public Dictionary<FeedSpeedApplicationType, string> Applications => _applications;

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

                // While CanRefresh is false, the new range stays only in the view model, but the
                // change is still raised.
                if (CanRefresh)
                {
                    ModelInfo.Speed = _speed;
                }

                RaisePropertyChanged(() => Speed);
            }
        }

        public TapFeedsSpeedsViewModel(IToolAssembly assembly) : base(assembly)
        {
            // The model loaded its applications with its defaults, before this view model listened to it.
            _applications = ModelInfo.Applications;
        }

        protected override void CheckAndHighlightOutOfRangeParameters()
        {
            base.CheckAndHighlightOutOfRangeParameters();

            // Only the speed range is checked here, and only when the model has one.
            if (ModelInfo.Speed == null)
            {
                return;
            }
            CheckFeedAndSpeedRange(ModelInfo.Speed);
        }

        protected override void RefreshModelInput()
        {
            base.RefreshModelInput();

            UpdateFeedsAndSpeedsUnit();
            RaisePropertyChanged(() => Applications);
            RaisePropertyChanged(() => SelectedApplication);
            RaisePropertyChanged(() => Speed);
            Speed?.Refresh();
        }

        protected override void HandleModelInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.HandleModelInfoPropertyChanged(sender, e);

            // No DataReady filter applies, so any model notification runs the reload below. A
            // changed application list is raised here and raised again by RefreshModelInput.
            if (e.PropertyName == "Applications")
            {
                _applications = ModelInfo.Applications;
                RaisePropertyChanged(()=>Applications);
            }

            // Set on the field rather than through the setter, so the reloaded range is not pushed
            // back to the model.
            _speed = ModelInfo.Speed;

            RefreshModelInput();
        }

        private void UpdateFeedsAndSpeedsUnit()
        {
        }

        public void RecalculateFullAllFeedsSpeeds(object o, RoutedEventArgs args)
        {
            // Recomputes from the model's own values. Unlike the partial variant, nothing is
            // copied from the view model first.
            ModelInfo.RecalculateFullFeedsSpeeds();
        }

        public void RecalculatePartialAllFeedsSpeeds(object o, RoutedEventArgs args)
        {
            // Throws if Speed or ModelInfo.Speed is null.
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.RecalculatePartialFeedsSpeeds();
        }
    }
}
