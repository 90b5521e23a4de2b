/*
 * Extends a property value and database object with its typed property, name, callout and caption,
 * and returns unit text for a given Units value.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    public interface IObjectPropertyValueExtended : IObjectPropertyValue, IDatabaseObject
    {
         ITypedProperty Info { get; }
        string PropertyName { get; }
        string Callout { get; }
        string Caption { get; set;}
        string ExtractPropertyUnit(Units unit);
    }
}
