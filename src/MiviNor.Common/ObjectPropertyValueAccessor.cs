/*
 * Applies the generic value accessor to plain property values, forwarding the list and an optional
 * set of property ids, which is null when omitted.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common
{
	public class ObjectPropertyValueAccessor : ObjectPropertyValueAccessorGeneric<IObjectPropertyValue>
	{
		public ObjectPropertyValueAccessor(IList<IObjectPropertyValue> values, HashSet<PropId> multiValuedPropertiesOpt = null) : base(values, multiValuedPropertiesOpt)
		{
		}
	}
}
