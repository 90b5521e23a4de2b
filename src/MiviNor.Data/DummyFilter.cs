/*
 * A placeholder filter with an empty name, no operations, property id -1 and default units,
 * reporting an empty value list, an equals operator and the label Dummy.
 */
using MiviNor.DataContracts;
using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface;
using System.Collections.Generic;

namespace MiviNor.Data
{
    public class DummyFilter : FilterBase
    {
        public DummyFilter()
            : base(string.Empty, false, new List<string>(), (PropId) (-1), default(Units))
        {
        }

        public override IList<IPropertyValueInformationBase> CurrentValueInformation =>
            new List<IPropertyValueInformationBase>();

        public override string Operator => "=";

        public override string Label => "Dummy";

        /// <summary>
        /// Builds a new instance, so IsSelected and IsMandatoryFilter are back at false.
        /// </summary>
        public override object Clone()
        {
            return new DummyFilter();
        }
    }
}
