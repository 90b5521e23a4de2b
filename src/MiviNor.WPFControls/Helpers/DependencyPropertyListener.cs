/*
 * Raises PropertyChanged, with the watched element as sender, whenever one dependency property
 * changes on one UIElement; the constructor subscribes through
 * DependencyPropertyDescriptor.AddValueChanged.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace MiviNor.WPFControls.Helpers
{
    public class DependencyPropertyListener
    {
        private readonly DependencyPropertyDescriptor _dpd;
        private readonly UIElement _uiElement;

        public event EventHandler PropertyChanged;

        public DependencyPropertyListener(DependencyProperty dp, UIElement uiElement)
        {
            _uiElement = uiElement;
            // The descriptor is looked up for the element's runtime type, not the property's owner
            // type.
            _dpd = DependencyPropertyDescriptor.FromProperty(dp, _uiElement.GetType());
            _dpd.AddValueChanged(_uiElement, OnDependencyPropertyChanged);
        }

        private void OnDependencyPropertyChanged(object sender, EventArgs e)
        {
            InvokePropertyChanged();
        }

        private void InvokePropertyChanged()
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(_uiElement, EventArgs.Empty);
            }
        }
    }
}
