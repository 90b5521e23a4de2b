/*
 * A string cell built from a sequence of strings, whose display text comes from one
 * StringEnumeratorToStringConverter shared by all instances.
 */
using System.Collections.Generic;
using MiviNor.WPFControls.Converters;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public class EnumCellModel : StringCellModel
    {
        static readonly StringEnumeratorToStringConverter EnumConverter = new StringEnumeratorToStringConverter();

        public EnumCellModel(IEnumerable<string> value) : base(value)
        {
        }

        public override string ToString()
        {
            // Only the value is passed to the converter; the target type, parameter and culture
            // are all null.
            return (string)EnumConverter.Convert(Value, null, null, null);
        }
    }
}
