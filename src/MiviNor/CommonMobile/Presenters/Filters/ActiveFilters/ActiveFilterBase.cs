/*
 * Wraps one applied filter so it can be shown and removed. RemoveFilter deselects the filter and
 * clears its value or selection according to its runtime type. It then fires ApplyFilters so
 * listeners re-run filtering, unless RaiseEvents has been switched off. RaiseEvents is on from
 * construction.
 */
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using System;

namespace MiviNor.CommonMobile.Presenters.Filters.ActiveFilters
{
    public abstract class ActiveFilterBase
    {
        protected readonly IFilterBase _filter;
        internal event Action ApplyFilters;

        protected virtual void RaiseApplyFilters()
        {
            // Copying the delegate to a local keeps a concurrent unsubscribe between the null
            // check and the call from causing a null invocation.
            var handler = ApplyFilters;
            if (handler != null) handler();
        }

        internal bool RaiseEvents { get; set; }

        public virtual void RemoveFilter()
        {
            _filter.IsSelected = false;

            // A filter may match both casts, and then both blocks below run.
            var numericFilter = _filter as FilterDecimalSelectable;
            var selectable = _filter as ISelectableValues;
           
            if (numericFilter != null)
            {
                numericFilter.Value = null;
            }

            if (selectable != null)
            {
                // Among selectable filters, a FilterDecimal has its value nulled instead of its
                // selection cleaned up.
                var filterDecimal = selectable as FilterDecimal;

                if (filterDecimal != null)
                {
                    filterDecimal.Value = null;
                }
                else
                {
                    selectable.CleanupSelection();
                }

            }


            if (RaiseEvents)
            {
                RaiseApplyFilters();
            }
            
        }

        protected ActiveFilterBase(IFilterBase filter)
        {
            _filter = filter;
            RaiseEvents = true;
        }
    }
}
