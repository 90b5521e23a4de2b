/*
 * Pairs a code with its value for one selectable option, as used in customer search field option
 * lists; both are fixed at construction.
 */
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.Data.eCommerce
{
    public class FieldOption : IFieldOption
    {
        #region Constructors
        public FieldOption(string code, string value)
        {
            Code = code;
            Value = value;
        }
        #endregion
        #region Properties
        public string Code { get; private set; }
        public string Value { get; private set; }
        #endregion
    }
}
