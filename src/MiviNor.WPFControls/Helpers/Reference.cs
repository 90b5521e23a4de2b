/*
 * Wraps the XAML Reference markup extension so it yields null in design mode instead of resolving
 * the name, and defers to the base lookup otherwise; ContentProperty lets the name be given as
 * content.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;

namespace MiviNor.WPFControls.Helpers
{
    [ContentProperty("Name")]
    public class Reference : System.Windows.Markup.Reference
    {
        #region Constructors

        public Reference()
        {
            
        }

        public Reference(string name) : base(name)
        {
        }

        #endregion

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject())) return null;

            return base.ProvideValue(serviceProvider);
        }
    }
}
