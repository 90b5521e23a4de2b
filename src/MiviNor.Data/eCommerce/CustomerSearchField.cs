/*
 * Describes a searchable customer field by its enum name and the list of options it offers; both
 * are set once in the constructor.
 */
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.Data.eCommerce
{
    public class CustomerSearchField : ICustomerSearchField
    {
        #region Constructors 

        public CustomerSearchField(CustomerSearchFieldName name, IList<IFieldOption> options)
        {
            Name = name;            
            Options = options;
        }
        #endregion

        #region Properties
        public CustomerSearchFieldName Name { get; private set; }
        /// <summary>
        /// Left null when built through CustomerSearchFieldValue, which passes null to this
        /// constructor.
        /// </summary>
        public IList<IFieldOption> Options { get; private set; }
        #endregion

    }
}
