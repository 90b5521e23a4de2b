/*
 * Applies the generic value accessor to language-and-sequence property values, passing only the
 * value list to the base.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface;

namespace MiviNor.Common
{
	public class ObjectPropertyLanguageSequenceValueAccessor : ObjectPropertyValueAccessorGeneric<IObjectPropertyLanguageSequenceValue>
	{
		public ObjectPropertyLanguageSequenceValueAccessor(IList<IObjectPropertyLanguageSequenceValue> values) : base(values)
		{
		}
	}
}
