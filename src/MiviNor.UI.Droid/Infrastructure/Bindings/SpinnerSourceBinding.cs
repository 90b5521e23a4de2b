/*
 * Rebuilds a spinner's adapter from a model collection whenever UpdateView runs, restoring the
 * previous selection by its display text. It uses the base Binding's reflection lookup for the
 * model property only; no view property or converter is involved.
 */
using Android.Views;
using Android.Widget;
using static MiviNor.CommonMobile.Logger;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.UI.Droid.Infrastructure.Bindings
{
    public class SpinnerSourceBinding<TElement> : Binding
    {
        #region Protected fields
        protected Func<TElement, object> _displayProperty;
        #endregion Protected fields

        #region Public properties
        public virtual Spinner Spinner { get; set; }
        #endregion Public properties

        #region Constructors
        public SpinnerSourceBinding(Spinner spinner, Object model, Func<TElement, object> displayProperty)
            : base(spinner, model, null)
        {
            _displayProperty = displayProperty;
            Spinner = spinner;
        }
        #endregion Constructors

        #region Public methods
        public override void UpdateView()
        {
            if (IsUpdateViewSuspended)
                return;

            var modelValue = _modelPropertyInfo.GetValue(Model);
            // A null collection leaves the current adapter and selection untouched.
            if (modelValue == null)
                return;

            try
            {
                var elements = modelValue as IEnumerable<TElement>;
                string selectedItemText = null;

                if (Spinner.Adapter != null && Spinner.SelectedItemPosition >= 0)
                {
                    // The text must be read from the old adapter before that adapter is replaced
                    // below.
                    selectedItemText = (string)Spinner.Adapter.GetItem(Spinner.SelectedItemPosition);
                }

                // displayProperty produces the shown values; an empty collection gives an empty
                // adapter.
                var displayValues = elements.Select(_displayProperty).ToArray();
                var adapter = new ArrayAdapter(Spinner.Context, Android.Resource.Layout.SimpleSpinnerItem, displayValues);
                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                Spinner.Adapter = adapter;

                if (selectedItemText != null)
                {
                    // Matches by ToString: an old selection "Blue" with new items Red and Blue
                    // selects position 1. If no item matches, the new adapter's default selection
                    // stays.
                    var position = Array.IndexOf(displayValues.Select(v => v?.ToString()).ToArray(), selectedItemText);
                    if (position > -1)
                    {
                        Spinner.SetSelection(position);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the old adapter stays if the failure came before the
                // replacement.
                Log.Debug(ex.ToString());
            }
        }
        #endregion Public methods
    }
}
