/*
 * Backs a threading feeds-and-speeds screen with a speed range, a workpiece diameter, a
 * recommendation text and a command for feed charts. Diameter and speed set in the view are
 * written through to ModelInfo; speed is written only while CanRefresh holds. Every model property
 * change reloads both values into the backing fields, recomputes the recommendation and re-raises
 * the bound properties. Only the speed range is range-checked, and only the partial recalculation
 * copies the entered speed onto the model first.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Resources;
using System.Windows;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core.Helpers;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    public class ThreadFeedsSpeedsViewModel : FeedsSpeedsViewModel<IFeedAndSpeedThreadingModel>, IFeedsAndSpeedsWithRecommendation, INotifyPropertyChanged, IFeedsAndSpeedsWithWorkpieceDiameter
    {
        private IFeedAndSpeedRange _speed;
        private SimpleCommand _openFeedChartsCommand;
        private decimal _workpieceDiameter;
        private string _recommendation;

        public decimal WorkpieceDiameter
        {
            get => _workpieceDiameter;
            set
            {
                // The value is compared before ToFixedNumberPlaces converts it with the current
                // Unit. The field and the model therefore hold the converted value, not the raw
                // input.
                if (value == _workpieceDiameter)
                {
                    return;
                }

                _workpieceDiameter = value.ToFixedNumberPlaces(Unit);
                ModelInfo.WorkpieceDiameter = _workpieceDiameter;
                RaisePropertyChanged(() => WorkpieceDiameter);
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

                // Without CanRefresh, the range is kept locally and the change is still raised, so
                // ModelInfo.Speed keeps its previous range.
                if (CanRefresh)
                {
                    ModelInfo.Speed = _speed;
                }

                RaisePropertyChanged(() => Speed);
            }
        }

        public ICommand OpenFeedChartsCommand
        {
            get
            {
                // Created on first read and reused after that. Its can-execute predicate returns
                // true, so the command is always enabled.
                if (_openFeedChartsCommand == null)
                {
                    _openFeedChartsCommand = new SimpleCommand(o => OpenFeedCharts(), p => true);
                }

                return _openFeedChartsCommand;
            }
        }

        public string Recommendation => _recommendation;


        public ThreadFeedsSpeedsViewModel(IToolAssembly assembly) : base(assembly)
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

            RaisePropertyChanged(() => WorkpieceDiameter);
            UpdateFeedsAndSpeedsUnit();
            RaisePropertyChanged(() => Recommendation);
            RaisePropertyChanged(() => Speed);
            Speed?.Refresh();
        }

        protected override void HandleModelInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.HandleModelInfoPropertyChanged(sender, e);

            // No DataReady filter applies here. Each model notification, whatever property it
            // names, re-reads diameter and speed straight into the fields, so nothing is written
            // back to the model.
            _workpieceDiameter = ModelInfo.WorkpieceDiameter;
            _speed = ModelInfo.Speed;

            UpdateRecommendation();
            RefreshModelInput();
        }

        private void UpdateRecommendation()
        {
            // Recomputed before RefreshModelInput raises Recommendation, so bindings get the text
            // for the current IsInsertOnly state.
            _recommendation = ModelInfo.IsInsertOnly ? ModelInfo.GetInsertOnlyTurningRecommendation() : ModelInfo.GetInsertAndHolderTurningRecommendation();
        }

        private void UpdateFeedsAndSpeedsUnit()
        {
        }

        public void RecalculateFullAllFeedsSpeeds(object o, RoutedEventArgs args)
        {
            ModelInfo.RecalculateFullFeedsSpeeds();
        }

        public void RecalculatePartialAllFeedsSpeeds(object o, RoutedEventArgs args)
        {
            // Throws if Speed or ModelInfo.Speed is null.
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.RecalculatePartialFeedsSpeeds();
        }

        private void OpenFeedCharts()
        {
        }
    }
}
