/*
 * Contract for converting values both ways between a view and its bound model, with the view
 * passed along.
 */
using Android.Widget;

// ReSharper disable once CheckNamespace
namespace MiviNor.UI.Droid.Infrastructure.Bindings
{
    public interface IBindingConverter
    {
        object ToViewValue(object view, object sourceValue);
        object ToModelValue(object view, object viewValue);
    }
}
