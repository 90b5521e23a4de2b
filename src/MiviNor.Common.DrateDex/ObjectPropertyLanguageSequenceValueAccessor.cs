/*
 * Accessor for IObjectPropertyLanguageSequenceValue items; it passes the optional value list to
 * the generic base and null as its second argument.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface;

namespace MiviNor.Common.DrateDex
{
    public class ObjectPropertyLanguageSequenceValueAccessor : ObjectPropertyValueAccessorGeneric<IObjectPropertyLanguageSequenceValue>
    {
        public ObjectPropertyLanguageSequenceValueAccessor(List<IObjectPropertyLanguageSequenceValue> valuesOpt = null)
            : base(valuesOpt, null)
        {
        }

    }
}
