namespace MiviNor.DataContracts.eCommerce
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using DataContractsInterface.User;
    using Enumerations.Constants;
    [KnownType(typeof(DataContracts.User.UserInfo))]
    public partial class SendQuoteRequestContext
    {
    }

}
