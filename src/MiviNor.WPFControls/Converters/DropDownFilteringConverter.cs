using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Interface;
using MiviNor.WPFControls.Controls;
using MiviNor.WPFControls.Helpers;

namespace MiviNor.WPFControls.Converters
{
    /// <summary>
    /// Multivalue converter used to filter the itemssource list when the SetFilteringBands()
    /// method in this Telerik CheckComboBox derived user control is called and no value is found in the map dictionary.
    /// This happens when a numeric attribute with upper and lower limits is filtered and
    /// then it is required to filter against the lower limit but without choosing the upper limit. Good example
    /// is if we want to find a machine with more than/at least a certain HP, so an option is to filter the HP with NG as 
    /// operator and without specifying the HP as EQ, see below Machine Search page in UI.
    /// </summary>
    public class DropDownFilteringConverter : IMultiValueConverter
    {
        /// <summary>
        /// Expects values[0] as the item list, values[1] as a fallback and values[2] as the
        /// CheckComboBox; parameter is "LowValue" or "HighValue". With fewer than three values, the
        /// array itself is returned.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values != null && values.Count() > 2)
            {
                if (values[0] != null && values[0] != DependencyProperty.UnsetValue)
                {
                    // The exact type must match, so a subclass of this list is passed through
                    // unfiltered.
                    if (values[0].GetType() == typeof(BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>>)
                        && ((BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>>)values[0]).Count > 0
                        && values[2] is CheckComboBox
                        && parameter is string)
                    {
                        BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>> filteredValues
                            = FilterValuesByRange((CheckComboBox)values[2], (BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>>)values[0], (string)parameter);

                        return FilterValuesByTypedText((CheckComboBox)values[2], filteredValues, (string)parameter);                       
                    }
                    else
                    {
                        return values[0];
                    }
                }
                else
                {
                    // When there is no list yet (null or unset), the fallback binding value is
                    // shown instead.
                    return values[1];
                }
            }
            else
            {
                return values;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Method used to filter the dropdown list by NG or NL search based on the value typed in the 2 comboboxes.
        /// Look at method SetFilteringBands for a detailed explanation
        /// </summary>
        /// <param name="comboBox">the parent container of the 2 comboboxes</param>
        /// <param name="values">the values to do the filtering on</param>
        /// <param name="converterParameter">the parameter of this converter, the HighValue to do the filtering on</param>
        /// <returns></returns>
        private BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>> FilterValuesByRange(CheckComboBox comboBox,
            BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>> values, string converterParameter)
        {
            FilterRangeViewModel filterViewModel = comboBox.DataContext as FilterRangeViewModel;
            if (filterViewModel == null)
            {
                return values;
            }

            //We only do this filtering for the range search by NL or NG
            if (filterViewModel.SelectedOperator != null && "R" == filterViewModel.SelectedOperator)
            {
                // At least one bound must be set; if neither the low nor the high value is set,
                // nothing is filtered.
                decimal? limitValueForSearch = filterViewModel.NumericValue;
                if (!limitValueForSearch.HasValue)
                {
                    limitValueForSearch = filterViewModel.HighNumericValue;
                    if (!limitValueForSearch.HasValue)
                    {
                        return values;
                    }
                }
                BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>> filteredValues = new BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>>();
                //This means we're filtering by the HighValue combo, thus we need to filter on the LowValue property of the Items
                foreach (var item in values)
                {
                    // Low combo: with HighNumericValue 50, only items below 50 remain, so the low
                    // value stays strictly under the high one.
                    if (converterParameter == "LowValue" && filterViewModel.HighNumericValue != null && item.ObjectData.Value >= filterViewModel.HighNumericValue.Value)
                    {
                        continue;
                    }
                    //This means we're filtering by the LowValue combo, thus we need to filter on the HighValue property of the Items
                    if (converterParameter == "HighValue" && filterViewModel.NumericValue != null && item.ObjectData.Value <= filterViewModel.NumericValue.Value)
                    {
                        continue;
                    }

                    filteredValues.Add(item);
                }
                return filteredValues;
            }
            return values;
        }

        /// <summary>
        /// Method used to filter the drop down by the typed in text inside the combobox
        /// </summary>
        /// <param name="comboBox">the parent container of the combobox</param>
        /// <param name="values">the values do the filtering on</param>
        /// <param name="converterParameter">the parameter of this converter, the HighValue to do the filtering on</param>
        /// <returns></returns>
        private BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>> FilterValuesByTypedText(CheckComboBox comboBox,
            BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>> values, string converterParameter)
        {
            string text = DropDownAreaFilteringBehavior.GetLastTextProcessed(comboBox);
            if (string.IsNullOrEmpty(text))
            {
                // The drop-down layout is refreshed even when there is no typed text, so the
                // range-filtered list is redrawn.
                DispatchDropDownUpdate(comboBox);
                return values;
            }

            BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>> filteredValues = new BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>>();
            ISelectableObject<IObjectDisplayInfo<decimal>> exactItem = null;
            foreach (var item in values)
            {
                // Prefix match on the display text: typing "1" keeps "1", "10" and "125".
                if (item.ToString().StartsWith(text))
                {
                    filteredValues.Add(item);
                    // Only the first item whose text equals the typed text is auto-selected.
                    if (item.ToString() == text && exactItem == null)
                    {
                        exactItem = item;
                    }
                }
            }

            //If there is an exact match, we "select" it without having to press enter, but we only want to do this
            //after we returned the filtered values in the drop down, thus,we take this action deferentially, after
            //the values have been returned by the convert method - we dispatch the action with a low priority
            if (exactItem != null)
            {
                // Background priority runs the selection after the binding has applied the
                // filtered list returned below.
                comboBox.Dispatcher.BeginInvoke(new Action<CheckComboBox, ISelectableObject<IObjectDisplayInfo<decimal>>, string>(UpdateComboBoxSelection), DispatcherPriority.Background, comboBox, exactItem, converterParameter);
            }
            else
            {
                DispatchDropDownUpdate(comboBox);
            }

            return filteredValues;
        }

        private void DispatchDropDownUpdate(CheckComboBox comboBox)
        {
            comboBox.Dispatcher.BeginInvoke(new Action<CheckComboBox>(UpdateComboBoxDropdown), DispatcherPriority.Background, comboBox);
        }

        /// <summary>
        /// An exact match is written straight into the view model's low or high value, depending on
        /// which combo produced it.
        /// </summary>
        private void UpdateComboBoxSelection(CheckComboBox comboBox, ISelectableObject<IObjectDisplayInfo<decimal>> selectedItem, string converterParameter)
        {
            //Because we make a selection here but the real selection would happen after the selected event handler is fired, we treat this selection as a short
            //circuit, by updating the viewmodel in the combo boxes with the selected Value in order to automatically fire off
            //the search based on the appropriate combo box that just had a selection made automatically for the search - this logic is in the view model event handler
            FilterRangeViewModel filterViewModel = comboBox.DataContext as FilterRangeViewModel;
            if (filterViewModel != null)
            {
                // Any parameter other than "LowValue" writes the high value.
                if (converterParameter == "LowValue")
                {
                    filterViewModel.NumericValue = selectedItem.ObjectData.Value;
                }
                else
                {
                    filterViewModel.HighNumericValue = selectedItem.ObjectData.Value;
                }

                // The caret goes to the end so further typing appends to the text.
                comboBox.SetTextBoxCaretToLastPosition();
            }

            //Last, in order for the selection to be visible we need to call this method to "refresh" the drop down
            //Note that no matter what this method is called at the end of the base method with the LowPriority too
            //after the drop down is closed potentially after an explicit selection is made by the user for an
            //auto matching value. This is a "safety belt"
            comboBox.UpdateDropdownLayout();
        }

        private void UpdateComboBoxDropdown(CheckComboBox comboBox)
        {
            comboBox.UpdateDropdownLayout();
        }
    }
}
