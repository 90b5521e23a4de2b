/*
 * Binds the end mill screen's four cut ranges and its operation type to the end mill model. Each
 * setter keeps the range in a field and writes it through to ModelInfo. When the model reports
 * DataReady, the fields are reloaded from it and every bound property is announced again. The
 * recalculate handlers copy the screen's values into the model's ranges before they ask the model
 * to recalculate. The range check, which the base class runs on ready data, covers radial width
 * only for side milling, and the footnote getters also show or hide the indicator markers on the
 * ranges.
 */
using System;
using System.ComponentModel;
using System.Windows;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    /// <summary>
    /// View model for the solid end mill screen: depth and width of cut, feed, speed and the
    /// slotting or side milling operation, each written through to the model.
    /// </summary>
    public class EndMillFeedsSpeedsViewModel : FeedsSpeedsViewModel<IFeedAndSpeedEndMillModel>
    {
        private IFeedAndSpeedRange _speed;
        private IFeedAndSpeedRange _feed;
        private IFeedAndSpeedRange _radialWidthOfCut;
        private IFeedAndSpeedRange _axialDepthOfCut;

        public IFeedAndSpeedRange AxialDepthOfCut
        {
            get => _axialDepthOfCut;
            set
            {
                // These are interface types, so != compares references. Assigning the same
                // instance again skips the model write and the notification.
                if (_axialDepthOfCut != value)
                {
                    _axialDepthOfCut = value;
                    ModelInfo.AxialDepthOfCut = value;
                    RaisePropertyChanged(() => AxialDepthOfCut);
                }
            }
        }

        public IFeedAndSpeedRange RadialWidthOfCut
        {
            get => _radialWidthOfCut;
            set
            {
                if (_radialWidthOfCut != value)
                {
                    _radialWidthOfCut = value;
                    ModelInfo.RadialWidthOfCut = value;
                    RaisePropertyChanged(() => RadialWidthOfCut);
                }
            }
        }

        public IFeedAndSpeedRange Feed
        {
            get => _feed;
            set
            {
                if (_feed != value)
                {
                    _feed = value;
                    ModelInfo.Feed = value;
                    RaisePropertyChanged(() => Feed);
                }
            }
        }

        public IFeedAndSpeedRange Speed
        {
            get => _speed;
            set
            {
                if (_speed != value)
                {
                    _speed = value;
                    ModelInfo.Speed = value;
                    RaisePropertyChanged(() => Speed);
                }
            }
        }

        public MillOperationType OperationType
        {
            get => ModelInfo.OperationType;
            set
            {
                if (ModelInfo.OperationType != value)
                {
                    // The operation is kept only in the model. A change also alters
                    // IsSideMillingOperation and IsOperationVisible, so all three properties are
                    // announced.
                    ModelInfo.OperationType = value;
                    RaisePropertyChanged(() => OperationType);
                    RaisePropertyChanged(() => IsSideMillingOperation);
                    RaisePropertyChanged(() => IsOperationVisible);
                }
            }
        }

        /// <summary>
        /// Every operation but slotting cuts with the side, and so does a tool whose operation
        /// cannot be chosen.
        /// </summary>
        public bool IsSideMillingOperation => RadialWidthOfCut != null && (OperationType != MillOperationType.Slotting || !IsOperationVisible);

        public bool IsOperationVisible => OperationType != MillOperationType.Unknown && !ModelInfo.IsOperationTypeNotSupported;

        public override Uri ApAeImage => ModelInfo.GetApAeImageUri();

        public override bool DisplayAe2PtFootnote
        {
            get
            {
                // The lifted comparison is false when the model has no radial width. For example,
                // IndicatorValue 2 with side milling gives true in automatic mode and false in
                // manual mode.
                bool ae = ModelInfo.RadialWidthOfCut?.IndicatorValue > 0 && !IsManualCalculationMode && IsSideMillingOperation;
                // Reading this property also sets the marker's visibility on the range, so the
                // marker follows each read.
                if (_radialWidthOfCut != null)
                {
                    _radialWidthOfCut.IsIndicatorValueVisible = ae;
                }

                return ae;
            }
        }

        public override bool DisplayApTanFootnote
        {
            get
            {
                // Unlike the ae footnote, this one ignores the operation: any positive indicator
                // outside manual mode shows it.
                bool ap = ModelInfo.AxialDepthOfCut?.IndicatorValue > 0 && !IsManualCalculationMode;
                if (_axialDepthOfCut != null)
                {
                    _axialDepthOfCut.IsIndicatorValueVisible = ap;
                }

                return ap;
            }
        }

        public EndMillFeedsSpeedsViewModel(IToolAssembly assembly) : base(assembly)
        {
        }

        protected override void HandleModelInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.HandleModelInfoPropertyChanged(sender, e);

            // This runs whether DataReady turned true or false. The base call has already run the
            // range check, which reads ModelInfo and not these fields.
            if (e.PropertyName == "DataReady")
            {
                _feed = ModelInfo.Feed;
                _speed = ModelInfo.Speed;
                _axialDepthOfCut = ModelInfo.AxialDepthOfCut;
                _radialWidthOfCut = ModelInfo.RadialWidthOfCut;
                RefreshModelInput();
            }
        }

        protected override void CheckAndHighlightOutOfRangeParameters()
        {
            base.CheckAndHighlightOutOfRangeParameters();

            // If any of the four ranges is missing, the method stops after the base has cleared
            // the old flags, so no input is flagged.
            if (ModelInfo.Speed == null || ModelInfo.AxialDepthOfCut == null || ModelInfo.RadialWidthOfCut == null || ModelInfo.Feed == null)
            {
                return;
            }

            CheckFeedAndSpeedRange(ModelInfo.Speed);
            CheckFeedAndSpeedRange(ModelInfo.Feed);
            CheckFeedAndSpeedRange(ModelInfo.AxialDepthOfCut, Resource.AxialDepthOfCut);

            // With slotting chosen and the operation choosable, the radial width is not checked,
            // so its range raises no warning.
            if (IsSideMillingOperation)
            {
                CheckFeedAndSpeedRange(ModelInfo.RadialWidthOfCut, Resource.RadialWidthOfCut);
            }
        }

        protected override void RefreshModelInput()
        {
            base.RefreshModelInput();

            // Units are set only when both ranges exist. Otherwise only the notifications below go
            // out.
            if (AxialDepthOfCut != null && RadialWidthOfCut != null)
            {
                AxialDepthOfCut.Units = UnitCaption;
                RadialWidthOfCut.Units = UnitCaption;
            }

            RaisePropertyChanged(() => AxialDepthOfCut);
            RaisePropertyChanged(() => RadialWidthOfCut);
            RaisePropertyChanged(() => Feed);
            RaisePropertyChanged(() => Speed);
            RaisePropertyChanged(() => DisplayAe2PtFootnote);
            RaisePropertyChanged(() => DisplayApTanFootnote);
            RaisePropertyChanged(() => Ae2PtFootNoteString);
            RaisePropertyChanged(() => ApTanFootNoteString);
            // A reload may bring a different operation, so the operation and the two flags derived
            // from it are announced as well.
            RaisePropertyChanged(() => OperationType);
            RaisePropertyChanged(() => IsSideMillingOperation);
            RaisePropertyChanged(() => IsOperationVisible);
        }

        /// <summary>
        /// Used when the depth or width of cut changes.
        /// </summary>
        public void RecalculateRefreshAllFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // The model recalculates from its own ranges, so the screen's values go there first. A
            // null range on either side makes this throw.
            UpdateModelInfoBasedOnUserInput();
            ModelInfo.RecalculateResfreshFeedsSpeeds();
        }

        /// <summary>
        /// Used when speed or feed changes.
        /// </summary>
        public void RecalculatePartialAllFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            UpdateModelInfoBasedOnUserInput();
            ModelInfo.RecalculatePartialFeedsSpeeds();
        }

        /// <summary>
        /// The end mill model has no separate full recalculation; its refresh recalculates every
        /// result from the inputs.
        /// </summary>
        public void RecalculateFullAllFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            RecalculateRefreshAllFeedsSpeeds(obj, args);
        }

        private void UpdateModelInfoBasedOnUserInput()
        {
            // Only Value is copied. When the fields hold the model's own ranges, as after a
            // DataReady reload, each line assigns a value to itself.
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.Feed.Value = Feed.Value;
            ModelInfo.AxialDepthOfCut.Value = AxialDepthOfCut.Value;
            ModelInfo.RadialWidthOfCut.Value = RadialWidthOfCut.Value;
        }
    }
}
