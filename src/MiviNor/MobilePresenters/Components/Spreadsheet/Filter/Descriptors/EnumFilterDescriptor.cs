/*
 * For enum columns the comparison always fails and no typed value is produced. Only IsNull and
 * IsNotNull, which the base class checks first, can let a row through.
 */
using System.Collections;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter.Descriptors
{
    public class EnumFilterDescriptor : FilterDescriptor<IEnumerable>
    {
        protected override bool IsFilterPassedInternal(IEnumerable item)
        {
            return false;
        }

        protected override bool GetTypedValue(out IEnumerable value)
        {
            value = null;
            return false;
        }
    }
}
