/*
 * Extends a search field with a chosen value, given both as free text and as one selected option;
 * the inherited options list is always null because the constructor passes null for it.
 */
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Data.eCommerce
{
    public class CustomerSearchFieldValue : CustomerSearchField, ICustomerSearchFieldValue
    {
        #region Constructors
        public CustomerSearchFieldValue(CustomerSearchFieldName name, string text, IFieldOption option) : base(name, null)
        {
            Text = text;
            Option = option;
        }
        #endregion

        #region Properties
        public string Text { get; private set; }
        public IFieldOption Option { get; private set; }
        #endregion

    }
}
