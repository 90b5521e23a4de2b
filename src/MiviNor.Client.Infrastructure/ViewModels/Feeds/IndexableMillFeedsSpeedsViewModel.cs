namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    using Common.ClientLocalizableResources;
    using Common.Core.Helpers;
    using Enumerations.Constants;
    using Interface;
    using System;
    using System.Linq.Expressions;
    using System.Windows;

    /// <summary>
    /// Our model view for Speed and Feeds Calculators for Indexable Mill Tool type cutting assembly.
    /// </summary>
    public class IndexableMillFeedsSpeedsViewModel : FeedsSpeedsViewModel<IFeedAndSpeedIndexableMillModel>
    {
        #region Fields

        private IFeedAndSpeedRange _speed;
        private IFeedAndSpeedRange _feed;
        private IFeedAndSpeedRange _radialWidthOfCut;
        private IFeedAndSpeedRange _axialDepthOfCut;
        private decimal _lengthOfCut;
        private decimal _tiltAngle;
        /// <summary>
        /// Slot is the starting operation; only Unknown hides the operation selector (see
        /// IsOperationVisible).
        /// </summary>
        private MillOperationType _operationType = MillOperationType.Slot;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the Axial Depth of Cut(Ap) (for the selected tool).
        /// </summary>
        /// <value>
        /// The axial Depth of Cut.
        /// </value>
        public IFeedAndSpeedRange AxialDepthOfCut
        {
            get
            {
                return _axialDepthOfCut;
            }
            set
            {
                if (_axialDepthOfCut != value)
                {
                    _axialDepthOfCut = value;
                    ModelInfo.AxialDepthOfCut = value;
                    RaisePropertyChanged(() => AxialDepthOfCut);
                }
            }
        }

        /// <summary>
        /// Gets ap ae image.
        /// </summary>
        public override Uri ApAeImage
        {
            get
            {
                return ModelInfo.GetApAeImageUri();
            }
        }

        /// <summary>
        /// Gets a value indicating whether should display 2 points footnote.
        /// </summary>
        public override bool DisplayAe2PtFootnote
        {
            get
            {
                // Besides returning the flag, this getter sets IsIndicatorValueVisible on the ae
                // range, so each read also updates that range. The ae footnote applies only to
                // side milling outside manual mode.
                bool ae = ModelInfo.RadialWidthOfCut.IndicatorValue > 0 && !IsManualCalculationMode && IsSideMillingOperation;

                if (_radialWidthOfCut != null)
                {
                    _radialWidthOfCut.IsIndicatorValueVisible = ae;
                }

                return ae;
            }
        }

        /// <summary>
        /// Gets a value indicating whether should display ap tangency footnote.
        /// </summary>
        public override bool DisplayApTanFootnote
        {
            get
            {
                // Unlike ae, the ap footnote does not depend on the operation type. This getter
                // also sets IsIndicatorValueVisible on the ap range.
                bool ap = ModelInfo.AxialDepthOfCut.IndicatorValue > 0 && !IsManualCalculationMode;

                if (_axialDepthOfCut != null)
                {
                    _axialDepthOfCut.IsIndicatorValueVisible = ap;
                }

                return ap;
            }
        }

        /// <summary>
        /// Gets or sets Radial Width of cut(Ae).
        /// </summary>
        public IFeedAndSpeedRange RadialWidthOfCut
        {
            get
            {
                return _radialWidthOfCut;
            }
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

        /// <summary>
        /// Gets or sets Tilt Angle which is a backing field for Ball Nose Tool Tip.
        /// If Tilt Angle value changes update the corresponding Software Tool.
        /// </summary>
        /// <value>
        /// The tilt angle.
        /// </value>
        public decimal TiltAngle
        {
            get 
            {
                return _tiltAngle;
            }
            set
            {
                // The value is rounded before the comparison, so 12.345 is stored as 12.35.
                // Setting a value that rounds to the current angle raises no change and writes
                // nothing to the model.
                var tiltAngle = Math.Round(value, 2, MidpointRounding.AwayFromZero);
                if (_tiltAngle != tiltAngle)
                {
                    _tiltAngle = tiltAngle;
                    ModelInfo.TiltAngle = _tiltAngle;
                    this.RaisePropertyChanged(() => TiltAngle);
                }
            }
        }

        /// <summary>
        /// Gets or sets duty based on milling operation.
        /// </summary>
        /// <value>
        /// The kind of milling operation.
        /// </value>
        public MillOperationType OperationType
        {
            get 
            {
                return _operationType;
            }
            set
            {
                if (_operationType != value)
                {
                    _operationType = value;
                    ModelInfo.OperationType = _operationType;
                    this.RaisePropertyChanged(() => OperationType);
                    // IsSideMillingOperation and IsOperationVisible are derived from the operation
                    // type, so bindings to them must be told as well.
                    this.RaisePropertyChanged(() => IsSideMillingOperation);
                    this.RaisePropertyChanged(() => IsOperationVisible);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether Side Milling operation, default value should be true, since it won't impact
        /// the calculation. when the ae is not displayed on the UI.
        /// </summary>
        public virtual bool IsSideMillingOperation
        {
            get
            {
                // With no ae range, side-milling logic is off, so the ae footnote and the ae range
                // check are both skipped.
                if (RadialWidthOfCut == null)
                {
                    return false;
                }

                // When the operation selector is hidden, the tool counts as side milling. That
                // keeps ae displayed and checked when the user cannot pick an operation.
                var isSideMillingOperation = ModelInfo.OperationType == MillOperationType.Side || !IsOperationVisible;

                return isSideMillingOperation;
            }
        }

        /// <summary>
        /// Gets a value indicating whether operation is visible.
        /// </summary>
        public bool IsOperationVisible
        {
            get
            {
                // This reads the local field, while IsSideMillingOperation reads
                // ModelInfo.OperationType. The two agree only after the setter or DataReady has
                // synced them.
                return _operationType != MillOperationType.Unknown && !ModelInfo.IsOperationTypeNotSupported;
            }
        }

        /// <summary>
        /// Gets or sets the Cutting Depth.
        /// </summary>
        public decimal LengthOfCut
        {
            get
            {
                return _lengthOfCut;
            }
            set
            {
                // The check uses the raw input, but the field keeps the value fixed to the unit's
                // places. A value that differs only past those places still counts as a change.
                if (_lengthOfCut != value)
                {
                    _lengthOfCut = value.ToFixedNumberPlaces(Unit);
                    ModelInfo.LengthOfCut = value.ToFixedNumberPlaces(Unit);
                    RaisePropertyChanged(() => LengthOfCut);
                }
            }
        }

        /// <summary>
        /// Gets or sets model feed.
        /// </summary>
        public IFeedAndSpeedRange Feed
        {
            get
            {
                return _feed;
            }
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

        /// <summary>
        /// Gets or sets model speed.
        /// </summary>
        public IFeedAndSpeedRange Speed
        {
            get
            {
                return _speed;
            }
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

        /// <summary>
        /// Gets a value indicating whether is ball nose.
        /// </summary>
        public bool IsBallNose
        {
            get
            {
                return ModelInfo?.IsBallNose ?? false;
            }
        }

        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexableMillFeedsSpeedsViewModel"/> class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        public IndexableMillFeedsSpeedsViewModel(IToolAssembly assembly) : 
            base(assembly)
        {
        }

        /// <summary>
        ///  Called when [model information property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        protected override void HandleModelInfoPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.HandleModelInfoPropertyChanged(sender, e);

            // On DataReady the range and length fields are set directly, so nothing is written
            // back to the model and no per-property events fire. RefreshModelInput then raises
            // them all at once.
            if (e.PropertyName == "DataReady")
            {
                _lengthOfCut = ModelInfo.LengthOfCut;
                _feed = ModelInfo.Feed;
                _speed = ModelInfo.Speed;
                _axialDepthOfCut = ModelInfo.AxialDepthOfCut;
                _radialWidthOfCut = ModelInfo.RadialWidthOfCut;
                // Going through the setter rounds the model's angle to two places and writes the
                // rounded value back to ModelInfo if it differs.
                TiltAngle = ModelInfo.TiltAngle;
                OperationType = ModelInfo.OperationType;
                RefreshModelInput();
            }
        }

        /// <summary>
        ///  Checks the input for out of range parameters and highlight them to warn the user.
        /// </summary>
        protected override void CheckAndHighlightOutOfRangeParameters()
        {
            base.CheckAndHighlightOutOfRangeParameters();

            // Speed, feed, ap and ae must all be present for any of these checks to run. If one is
            // missing, only the base checks apply.
            if (ModelInfo.Speed == null ||
                ModelInfo.AxialDepthOfCut == null ||
                ModelInfo.RadialWidthOfCut == null ||
                ModelInfo.Feed == null)
            {
                return;
            }

            // Check Speed values
            CheckFeedAndSpeedRange(ModelInfo.Speed, null);

            // Check Feed values
            CheckFeedAndSpeedRange(ModelInfo.Feed, null);

            // Check axial depth of cut
            CheckFeedAndSpeedRange(ModelInfo.AxialDepthOfCut, Resource.AxialDepthOfCut);

            // ae is checked only for side milling, or when the operation selector is hidden.
            if (IsSideMillingOperation)
            {
                CheckFeedAndSpeedRange(ModelInfo.RadialWidthOfCut, Resource.RadialWidthOfCut);
            }
        }

        /// <summary>
        /// Refreshes the model input.
        /// </summary>
        protected override void RefreshModelInput()
        {
            base.RefreshModelInput();

            // Units are set before the notifications below so that bound fields show the new
            // caption. The ap and ae ranges must be non-null here.
            UpdateFeedsAndSpeedsUnit();

            RaisePropertyChanged(() => LengthOfCut);
            RaisePropertyChanged(() => AxialDepthOfCut);
            RaisePropertyChanged(() => RadialWidthOfCut);
            RaisePropertyChanged(() => Feed);
            RaisePropertyChanged(() => Speed);

            // Re-reading the footnote flags through bindings also refreshes the indicator
            // visibility on the ap and ae ranges.
            RaisePropertyChanged(() => DisplayAe2PtFootnote);
            RaisePropertyChanged(() => DisplayApTanFootnote);
            RaisePropertyChanged(() => Ae2PtFootNoteColor);
            RaisePropertyChanged(() => ApTanFootNoteColor);
            RaisePropertyChanged(() => Ae2PtFootNoteString);
            RaisePropertyChanged(() => ApTanFootNoteString);
            RaisePropertyChanged(() => OperationType);
            RaisePropertyChanged(() => IsSideMillingOperation);
            RaisePropertyChanged(() => TiltAngle);
            RaisePropertyChanged(() => IsBallNose);
        }

        /// <summary>
        /// Updates the Feeds And Speeds Unit.
        /// </summary>
        private void UpdateFeedsAndSpeedsUnit()
        {
            AxialDepthOfCut.Units = UnitCaption;
            RadialWidthOfCut.Units = UnitCaption;
        }
        
        /// <summary>
        ///  Recalculate and refresh all Speeds and Feeds values.
        ///  Recalculates feed and speeds and refresh the UI to display the new values.
        /// </summary>
        /// <param name="obj">None</param>
        /// <param name="args">None</param>
        public void RecalculateRefreshAllFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // Always note the change made by the user to the model. Tilt Angle is set accordingly
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.Feed.Value = Feed.Value;
            ModelInfo.AxialDepthOfCut.Value = AxialDepthOfCut.Value;
            ModelInfo.RadialWidthOfCut.Value = RadialWidthOfCut.Value;
            ModelInfo.TiltAngle = TiltAngle;
            // The user's values are copied into the model's existing range objects, which must be
            // non-null, before recalculating. The recalculation works from ModelInfo, not from
            // this view model.
            ModelInfo.RecalculateRefreshFeedsSpeeds();
        }

        /// <summary>
        ///  Recalculate the partial Feeds and Speeds but not refreshed.
        /// </summary>
        /// <param name="obj">None</param>
        /// <param name="args">None</param>
        public void RecalculatePartialAllFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // Always note the change made by the user to the model. Tilt Angle is set accordingly
            ModelInfo.Speed.Value = Speed.Value;
            ModelInfo.Feed.Value = Feed.Value;
            ModelInfo.AxialDepthOfCut.Value = AxialDepthOfCut.Value;
            ModelInfo.RadialWidthOfCut.Value = RadialWidthOfCut.Value;
            ModelInfo.TiltAngle = TiltAngle;
            // Same sync as the full recalculation, but the model's partial calculation is called,
            // which does not refresh.
            ModelInfo.RecalculatePartialFeedsSpeeds();
        }
    }
}
