/*
 * Numeric filter variant that can hold several selected values. Once the shared values task has
 * completed, assigning SelectedValue1 goes through SetSelectedValues. That method records the
 * whole selection and then makes its first element the single value. Before completion, it behaves
 * like the plain numeric filter. The initial selection is taken from the view model's
 * SelectedSelectableValues.
 */
using System.Linq;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviNor.Data;
using MiviNor.Interface.ApplicationData;
namespace MiviNor.CommonMobile.Presenters.Filters.SingleFilters
{
    public class SingleFilterNumericMultiselectable : SingleFilterNumeric
    {
        public FilterDecimalMultiSelectableViewModel MultiselectableFilter { get; set; }

        public SingleFilterNumericMultiselectable(FilterDecimalMultiSelectableViewModel filter, Enumerations.Enum.Brand brand)
            : base(filter, brand)
        {
            MultiselectableFilter = filter;
        }

        public override string SelectedOperation
        {
            get { return base.SelectedOperation;}
            set
            {
                base.SelectedOperation = value;
                // Bindings are told to re-read SupportsMultiselect after each operator change.
                OnPropertyChanged(nameof(SupportsMultiselect));
            }
        }

        public  bool SupportsMultiselect
        {
            get { var ms = Filter as FilterDecimalMultiSelectableViewModel;
                return ms?.ShowCheckBox ?? false;
            }
        }

        /// <summary>
        /// This override already runs inside the base constructor, before MultiselectableFilter is
        /// assigned.
        /// </summary>
        public override ISelectableObject<IObjectDisplayInfo<decimal>> SelectedValue1
        {
            get
            {
                return base.SelectedValue1;
            }
            set
            {
                if (_selectableValuesTask.Status == TaskStatus.RanToCompletion )
                {
                    if(value != null)
                    {
                        SetSelectedValues(new[]{value});
                    }
                    else
                    {
                        SetSelectedValues(new ISelectableObject<IObjectDisplayInfo<decimal>>[0]);
                    }
                }
                else
                {
                    base.SelectedValue1 = value;
                }
            }
        }

        public void SetSelectedValues(IEnumerable<ISelectableObject<IObjectDisplayInfo<decimal>>> selectedValues)
        {
            // An array is reused as is, and any other sequence is enumerated once into an array.
            var array = selectedValues as ISelectableObject<IObjectDisplayInfo<decimal>>[] ?? selectedValues.ToArray();

            SetSelectedValuesInternal(array);
            // Calling the base setter directly avoids re-entering the override above. An empty
            // selection yields null, which clears the single value.
            base.SelectedValue1 = array.FirstOrDefault();
        }

        protected override void FillSelectedValues(IFilterBase filter)
        {
            _selectedValues = Filter.SelectedSelectableValues.ToList();
        }
    }
}
