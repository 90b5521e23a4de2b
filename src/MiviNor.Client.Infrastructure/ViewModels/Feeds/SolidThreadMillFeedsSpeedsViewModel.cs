using System.ComponentModel;
using System.Windows;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    /// <summary>
    /// View model for the solid thread mill screen: the speed, written through to the model.
    /// </summary>
    public class SolidThreadMillFeedsSpeedsViewModel : FeedsSpeedsViewModel<IFeedAndSpeedSolidThreadMillModel>
    {
        private IFeedAndSpeedRange _speed;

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

        public SolidThreadMillFeedsSpeedsViewModel(IToolAssembly assembly) : base(assembly)
        {
        }

        protected override void CheckAndHighlightOutOfRangeParameters()
        {
            base.CheckAndHighlightOutOfRangeParameters();

            if (ModelInfo.Speed == null)
            {
                return;
            }

            CheckFeedAndSpeedRange(ModelInfo.Speed);
        }

        protected override void RefreshModelInput()
        {
            base.RefreshModelInput();
            RaisePropertyChanged(() => Speed);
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

            _speed = ModelInfo.Speed;
            RefreshModelInput();
        }

        /// <summary>
        /// The screen's values are copied into the model's ranges, from which the model recalculates.
        /// </summary>
        public void RecalculatePartialAllFeedsSpeeds(object o, RoutedEventArgs args)
        {
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.RecalculatePartialFeedsSpeeds();
        }

        public void RecalculateFullAllFeedsSpeeds(object o, RoutedEventArgs args)
        {
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.RecalculateFullFeedsSpeeds();
        }
    }
}
