/*
 * Presents a grooving tool's feed-and-speed data for binding and keeps it in step with the
 * grooving model held in ModelInfo. Property setters write user edits straight through to the
 * model. HandleModelInfoPropertyChanged pulls model state back into the backing fields when the
 * model announces "DataReady", "Applications" or "CuttingConditions". After a "DataReady" load,
 * the recommendation text is rebuilt before RefreshModelInput raises notifications for every bound
 * property and refreshes the feed and speed ranges. The two recalculation handlers push the
 * displayed feed and speed values into the model and ask it to recompute.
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
  public class GroovingFeedsSpeedsViewModel : FeedsSpeedsViewModel<IFeedAndSpeedGroovingModel>, IFeedsAndSpeedsWithCuttingConditionCombobox, IFeedsAndSpeedsWithApplicationCombobox, IFeedsAndSpeedsWithWorkpieceDiameter
  {
    private decimal _workpieceDiameter;
    private IFeedAndSpeedRange _feed;
    private IFeedAndSpeedRange _speed;
    private CuttingCondition _cuttingCondition;
    private IList<CuttingConditionOptionViewModel> _cuttingConditions;
    private FeedSpeedApplicationType _selectedApplication;
    private Dictionary<FeedSpeedApplicationType, string> _applications;
    private string _recommendation;

    public decimal WorkpieceDiameter
    {
        get
        {
            return _workpieceDiameter;
        }

        set
        {
            if( _workpieceDiameter == value)
            {
                return;
            }

            // The field keeps the value rounded with ToFixedNumberPlaces for the current Unit,
            // while the model receives the value as passed in; the early-return check above
            // compares against this rounded field.
            _workpieceDiameter = value.ToFixedNumberPlaces(Unit);
            ModelInfo.WorkpieceDiameter = value;
            RaisePropertyChanged( () => WorkpieceDiameter);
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
            // Compared by reference, so assigning a different range object with identical numbers
            // still replaces the model's range and raises a notification.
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
			// Shown only when at least one option has arrived through a "CuttingConditions"
			// notification and the current selection is not CuttingCondition.None; a null or empty
			// list hides it.
			return _cuttingConditions != null && _cuttingConditions.Any() && _cuttingCondition != CuttingCondition.None;
        }
    }

    public bool DisplayApplications
    {
        get
        {
			return _applications != null && _applications.Any();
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

    public FeedSpeedApplicationType SelectedApplication
    {
      get
      {
        // The getter reads the model, and the setter compares against the model's current value.
        return ModelInfo.ApplicationType;
      }
      set
      {
        if( ModelInfo.ApplicationType != value)
        {
          _selectedApplication = value;
          ModelInfo.ApplicationType = _selectedApplication;
          RaisePropertyChanged(() => SelectedApplication);
        }          
      }
    }

    public Dictionary<FeedSpeedApplicationType, string> Applications
    {
      get
      {
        return _applications;
      }
    }

    public string Recommendation
    {
      get
      {
        return _recommendation;
      }
    }

    public GroovingFeedsSpeedsViewModel(IToolAssembly assembly) : base(assembly)
    { }

    protected override void CheckAndHighlightOutOfRangeParameters()
    {
      base.CheckAndHighlightOutOfRangeParameters();

      // Both ranges must be present: if either is null, neither is checked.
      if (ModelInfo.Speed == null || ModelInfo.Feed == null)
      {
        return;
      }

      CheckFeedAndSpeedRange( ModelInfo.Speed);
      CheckFeedAndSpeedRange( ModelInfo.Feed);
    }

    protected override void HandleModelInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.HandleModelInfoPropertyChanged(sender, e);
      // On "DataReady" the backing fields are assigned directly instead of through the setters, so
      // nothing is written back to the model and no per-property notification fires until
      // RefreshModelInput raises them together.
      if(e.PropertyName == "DataReady")
      {
        _workpieceDiameter = ModelInfo.WorkpieceDiameter;
        _speed = ModelInfo.Speed;
        _feed = ModelInfo.Feed;
        _cuttingCondition = ModelInfo.CuttingCondition;
        _selectedApplication = ModelInfo.ApplicationType;
        // Any application category other than None is captioned through
        // DataHelpers.ToFeedRangeCaption, while None falls back to the StartingFeeds resource; a
        // null feed gets no caption.
        if (_feed != null && ModelInfo.ApplicationCategory != GroovingCutoffApplicationCategory.None)
        {
          _feed.Title = DataHelpers.ToFeedRangeCaption(ModelInfo.ApplicationCategory);
        }
        else if (_feed != null)
        {
          _feed.Title = Resource.StartingFeeds;
        }

        // Must run before RefreshModelInput, which raises the Recommendation notification;
        // otherwise the view would read the previous text.
        UpdateRecommendation();
        RefreshModelInput();
      }
      else if( e.PropertyName == "Applications")
      {     
        // The model's dictionary is taken by reference, and DisplayApplications is re-raised
        // because its value depends on this field.
        _applications = ModelInfo.Applications;
        RaisePropertyChanged(() => Applications);
        RaisePropertyChanged(() => DisplayApplications);
      }
      else if (e.PropertyName == "CuttingConditions")
      {
        // A fresh list is built on each notification, wrapping every key and caption pair from the
        // model's dictionary in an option view model.
        _cuttingConditions = new List<CuttingConditionOptionViewModel>();
        foreach (KeyValuePair<CuttingCondition, string> item in ModelInfo.CuttingConditions)
        {
          _cuttingConditions.Add(new CuttingConditionOptionViewModel(item.Key, item.Value));
        }

        RaisePropertyChanged(() => CuttingConditions);
        RaisePropertyChanged(() => DisplayCuttingConditions);
      }
    }


    /// <summary>
    /// Chooses the insert-only or the insert-and-holder turning text from ModelInfo.IsInsertOnly;
    /// the result reaches the view only through the notification raised in RefreshModelInput.
    /// </summary>
    private void UpdateRecommendation()
    {
      _recommendation = ModelInfo.IsInsertOnly
        ? ModelInfo.GetInsertOnlyTurningRecommendation()
        : ModelInfo.GetInsertAndHolderTurningRecommendation();
    }

    protected override void RefreshModelInput()
    {
      base.RefreshModelInput();
      UpdateFeedsAndSpeedsUnit();
      
      RaisePropertyChanged(() => CuttingConditions);
      RaisePropertyChanged(() => DisplayCuttingConditions);
      RaisePropertyChanged(() => SelectedCuttingCondition);
      RaisePropertyChanged(() => WorkpieceDiameter);
      RaisePropertyChanged(() => Feed);
      RaisePropertyChanged(() => Speed);
      RaisePropertyChanged(() => Applications);
      RaisePropertyChanged(() => SelectedApplication);
      RaisePropertyChanged(() => Recommendation);

      // Feed and Speed can be null when the model supplied no ranges, so each one is refreshed
      // only if present.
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
    /// Copies the displayed feed and speed values into the model's range objects before the partial
    /// recalculation; nothing here checks that either range is non-null on the view model or on the
    /// model.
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
