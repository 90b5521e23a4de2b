using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface;

namespace MiviNor.Common.DrateDex
{
    /// <summary>
    ///     Accessor class to access multiple values for each (objectId, propertyId, language[optional]) combination.
    /// </summary>
    public class ObjectPropertyValueAccessor : ObjectPropertyValueAccessorGeneric<IObjectPropertyValue>
    {
        /// <summary>
        /// Both arguments are optional and passed straight to the generic base.
        /// </summary>
        public ObjectPropertyValueAccessor(List<IObjectPropertyValue> valuesOpt = null, HashSet<PropId> multiValuedPropertiesOpt = null)
            : base(valuesOpt, multiValuedPropertiesOpt) { }
    }
}
