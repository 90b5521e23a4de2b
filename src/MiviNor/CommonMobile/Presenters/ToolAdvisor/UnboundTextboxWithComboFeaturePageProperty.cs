/*
 * Adds a combobox selection to the unbound text property, so one page row can hold typed text plus
 * a chosen item. The text and the selection change independently, and each raises its own event.
 * `ToString` combines the base text summary with the selected item's caption.
 */
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Interface;
using System;
using System.Collections.Generic;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class UnboundTextboxWithComboFeaturePageProperty : UnboundTextboxFeaturePageProperty, IComboboxFeaturePageProperty
    {
        #region selected value
        IMachiningFeatureEnumItem _selectedValue;

        public event EventHandler SelectedValueChanged;
        protected virtual void OnSelectedValueChanged()
        {
            EventHandler handler = SelectedValueChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public IMachiningFeatureEnumItem SelectedValue 
        { 
            get
            {
                return _selectedValue;
            }
            set
            {
                // The comparison uses reference identity, as in the base text property's sibling
                // combobox: only a different instance counts as a change.
                if (ReferenceEquals(_selectedValue, value)) return;
                _selectedValue = value;
                // Unlike the stand-alone unbound combobox, only `SelectedValueChanged` is raised
                // here. No `PropertyChanged` notification is sent for `SelectedValue`.
                OnSelectedValueChanged();
            }
        }

        #endregion

        /// <summary>
        /// This is a plain auto-property with no notification, and it stays null until assigned.
        /// </summary>
        public IList<IMachiningFeatureEnumItem> SelectableValues { get; set; }


        public string Image { get; set; }

        #region ctor

        public UnboundTextboxWithComboFeaturePageProperty(string title) : base(title)
        {
        }

        #endregion

        #region overrides

        public override string ToString()
        {
            // `base.ToString()` gives "Title - Value", so the result reads, for example, "Depth -
            // 12 - Flat" for title "Depth", text "12" and a selection captioned "Flat". With no
            // selection it ends in " - ".
            return string.Format("{0} - {1}", base.ToString(), SelectedValue != null ? SelectedValue.Caption : null);
        }

        #endregion
        
    }
}
