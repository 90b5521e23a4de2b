/*
 * Presents an indexable drill's feed-and-speed data for binding and mirrors it to the drill model
 * held in ModelInfo. Setters for hole depth, feed, speed and cutting condition write through to
 * the model. HandleModelInfoPropertyChanged copies the model's values back when the model
 * announces "DataReady", and it rebuilds the option list on "CuttingConditions". RefreshModelInput
 * then raises notifications for every bound property. The two recalculation handlers push the
 * displayed feed and speed values into the model before asking it to recompute.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.DataViewModels;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core.Helpers;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
  public class IndexableDrillFeedsSpeedsViewModel : FeedsSpeedsViewModel<IFeedAndSpeedIndexableDrillModel>, IFeedsAndSpeedsWithCuttingConditionCombobox
  {
    private decimal _depthOfHole;
    private IFeedAndSpeedRange _feed;
    private IFeedAndSpeedRange _speed;
    private CuttingCondition _cuttingCondition;
    private IList<CuttingConditionOptionViewModel> _cuttingConditions;

    public decimal DepthOfHole
    {
        get
        {
            return _depthOfHole;
        }

        set
        {
            if( _depthOfHole == value)
            {
                return;
            }

            // Stored rounded with ToFixedNumberPlaces for the current Unit, while the model
            // receives the unrounded value; the equality check above compares against the rounded
            // field.
            _depthOfHole = value.ToFixedNumberPlaces(Unit);
            ModelInfo.DepthOfHole = value;
            RaisePropertyChanged( () => DepthOfHole);
        }
    }

    public IFeedAndSpeedRange Speed 
    {
        get
        {
            return _speed;
        }

        set
        {
            // Compared by reference, so a new range object with equal values still reaches the
            // model and raises a notification.
            if( ReferenceEquals(_speed, value))
            {
                return;
            }

            _speed = value;
			ModelInfo.Speed = value;
            RaisePropertyChanged( () => Speed);
        }
    }

    public IFeedAndSpeedRange Feed 
    {
        get
        {
            return _feed;
        }

        set
        {
            if( ReferenceEquals(_feed, value))
            {
                return;
            }

            _feed = value;
			ModelInfo.Feed = value;
            RaisePropertyChanged( () => Feed);
        }
    }

    public bool DisplayCuttingConditions
    {
        get
        {
			// Visible only with a non-empty option list and a selection other than
			// CuttingCondition.None.
			return _cuttingConditions != null && _cuttingConditions.Any() && _cuttingCondition != CuttingCondition.None;
        }
    }

    public CuttingCondition SelectedCuttingCondition 
    {
		get
		{
			return _cuttingCondition;
		}

		set
		{
			if(_cuttingCondition == value)
			{
				return;
			}

			_cuttingCondition = value;
			ModelInfo.CuttingCondition = value;
			RaisePropertyChanged(() => SelectedCuttingCondition);
		}
    }

    public IList<CuttingConditionOptionViewModel> CuttingConditions
    {
        get { return _cuttingConditions; }
    }

    public IndexableDrillFeedsSpeedsViewModel(IToolAssembly assembly) : base(assembly)
    { }

    protected override void CheckAndHighlightOutOfRangeParameters()
    {
      base.CheckAndHighlightOutOfRangeParameters();

      // If either range is missing, neither is range-checked.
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
      if(e.PropertyName == "DataReady")
      {
          // Fields are set directly, bypassing the setters, so nothing is written back to the
          // model; RefreshModelInput then raises the notifications in one batch.
          _depthOfHole = ModelInfo.DepthOfHole;
          _speed = ModelInfo.Speed;
          _feed = ModelInfo.Feed;
          _cuttingCondition = ModelInfo.CuttingCondition;
          RefreshModelInput();
      }
      else if (e.PropertyName == "CuttingConditions")
		{
      // Rebuilt from scratch on each notification, with one option view model per key and caption
      // pair of the model's dictionary, so the bound list reference changes every time.
      _cuttingConditions = new List<CuttingConditionOptionViewModel>();
      foreach (KeyValuePair<CuttingCondition, string> item in ModelInfo.CuttingConditions)
      {
				_cuttingConditions.Add(new CuttingConditionOptionViewModel(item.Key, item.Value));
			}

			RaisePropertyChanged(() => CuttingConditions);
			RaisePropertyChanged(() => DisplayCuttingConditions);
      }
    }

    protected override void RefreshModelInput()
    {
      base.RefreshModelInput();
      UpdateFeedsAndSpeedsUnit();

		  RaisePropertyChanged(() => CuttingConditions);
		  RaisePropertyChanged(() => SelectedCuttingCondition);
		  RaisePropertyChanged(() => DepthOfHole);
		  RaisePropertyChanged(() => DisplayCuttingConditions);
      RaisePropertyChanged(() => Feed);
      RaisePropertyChanged(() => Speed);

      // Either range may be null when the model has none, so each refresh is guarded.
      if(Feed != null)
      {
        Feed.Refresh();
      }

      if(Speed != null)
      {
        Speed.Refresh();
      }
    }

    /// <summary>
    /// The displayed values are copied into the model's ranges before the partial recalculation;
    /// Feed, Speed and both model ranges are dereferenced without a null check.
    /// </summary>
    public void RecalculatePartialAllFeedsSpeeds( object o, RoutedEventArgs args)
    {
      ModelInfo.Feed.Value = Feed.Value;
      ModelInfo.Speed.Value = Speed.Value;
      ModelInfo.RecalculatePartialFeedsSpeeds();
    }

    /// <summary>
    /// Same value hand-off as the partial handler, followed by a full recalculation.
    /// </summary>
    public void RecalculateFullAllFeedsSpeeds( object o, RoutedEventArgs args)
    {
      ModelInfo.Feed.Value = Feed.Value;
      ModelInfo.Speed.Value = Speed.Value;
      ModelInfo.RecalculateFullFeedsSpeeds();
    }

    private void UpdateFeedsAndSpeedsUnit()
    {
	  }

  }
}
