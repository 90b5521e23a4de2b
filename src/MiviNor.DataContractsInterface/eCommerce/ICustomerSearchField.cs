/*
 * A named customer search field together with the options it can take.
 */
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface ICustomerSearchField
    {
        CustomerSearchFieldName Name { get; }
        IList<IFieldOption> Options { get; }
    }
}
