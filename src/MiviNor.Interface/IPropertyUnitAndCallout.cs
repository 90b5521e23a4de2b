/*
 * Supplies a property's callout text and its unit caption for a given Units value.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    public interface IPropertyUnitAndCallout
    {
        string GetCallout();
        string GetUnitCaption(Units unit);
    }
}
