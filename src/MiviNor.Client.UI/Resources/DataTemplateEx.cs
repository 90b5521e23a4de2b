/*
 * Data template that carries the Window type WindowPopupService creates to host its view model.
 */
using System;
using System.Windows;

namespace MiviNor.Client.UI.Resources
{
    public class DataTemplateEx : DataTemplate
    {
        public Type WindowType { get; set; }
    }
}
