using System.Runtime.Serialization;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
  [DataContract]
  public class FilterDecimalMultiSelectableViewModel : FilterRangeViewModel
  {
    public FilterDecimalMultiSelectableViewModel(FilterDecimalMultiSelectable filterData)
      : base(filterData)
    {
    }

    [IgnoreDataMember]
    public override string SelectedOperator
    {
      get
      {
        var filter = Filter as FilterDecimalMultiSelectable;
        if (filter == null)
        {
          return string.Empty;
        }

        // Shows "=" when Operations offers it, otherwise "≈"; a Normal operator is displayed as
        // that equality symbol.
        var equality = Operations.Contains("=") ? "=" : "≈";

        return filter.Operator == FilterSelectType.Normal.ToString() ? equality : OperatorStringHelper.ConvertOperatorStringToSymbol(filter.Operator);
      }
      set
      {
        var filter = Filter as FilterDecimalMultiSelectable;
        if (filter == null)
        {
          return;
        }
        var convertedOperator = OperatorStringHelper.ConvertOperatorSymbolToString(value);
        // Only a real change marks the filter modified, so re-selecting the same operator keeps
        // reset disabled.
        if (filter.Operator != convertedOperator)
        {
          IsModified = true;
        }

        filter.SetOperator(convertedOperator);

        RaisePropertyChanged("SelectedOperator");
        // Make sure the High values are not shown when the selected comparison is a single comparison.
        HighNumericValueVisible = OperatorStringHelper.IsRangeOperator(filter.Operator);

        // ShowCheckBox depends on SelectedOperator, so it must be re-raised after every operator
        // change.
        RaisePropertyChanged("ShowCheckBox");
      }
    }

    [IgnoreDataMember]
    public override bool ShowCheckBox
    {
      get
      {
        return SelectedOperator == "=" || SelectedOperator == "≈";      // A Range values options only available for single Equality comparison.
      }
    }

    [IgnoreDataMember]
    public bool IsApplyFilterEnabled
    {
      get
      {
        // Apply needs an equality operator as well as a pending action, so range operators never
        // enable it.
        return IsAnyActionAvailable && ShowCheckBox;
      }
    }

    [IgnoreDataMember]
    public override bool IsAnyActionAvailable
    {
      get
      {
        // For the equality NumericValueText doesn't matter at the moment. Let them reset the filter at will.
        if (SelectedOperator == "=" || SelectedOperator == "≈")
        {
          // Under equality only IsModified counts, so reset stays available whatever the numeric
          // text holds.
          return IsModified;
        }

        return base.IsAnyActionAvailable;
      }
    }
  }
}
