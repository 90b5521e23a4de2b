namespace MiviNor.DataContracts.eCommerce
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using DataContractsInterface.User;
    using Enumerations.Constants;

    /// <summary>
    /// Represents the context of a send quote request
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts"
    )]
    [KnownType(typeof(DataContracts.User.UserInfo))]
    public class SendQuoteRequestContext
    {
        /// <summary>
        /// Gets or sets the order id.
        /// </summary>
        /// <value>
        /// The order id.
        /// </value>
        [DataMember]
        public long OrderId { get; set; }

        /// <summary>
        /// Gets or sets to email address.
        /// </summary>
        /// <value>
        /// To email address.
        /// </value>
        [DataMember]
        public List<string> ToEmailAddresses { get; set; }

        /// <summary>
        /// Gets or sets the requestor info.
        /// </summary>
        /// <value>
        /// The requestor user.
        /// </value>
        [DataMember]
        public IUserInfo RequestorInfo { get; set; }

        /// <summary>
        /// Gets or sets the query context fields.
        /// </summary>
        /// <value>
        /// The query context values.
        /// </value>
        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        /// <summary>
        /// A flag to be sent to JALDETIA to treat this request as test/validation only
        /// </summary>
        [DataMember]
        public bool IsECommerceTestMode { get; set; }


        /// <summary>
        /// The customer code for this customer as set in the JALDETIA system (field name: 'Customer Code 1')
        /// </summary>
        [DataMember]
        public string CustomerCode { get; set; }


        /// <summary>
        /// Gets or sets the user message.
        /// </summary>
        /// <value>
        /// The user message.
        /// </value>
        [DataMember]
        public string UserMessage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [update current user information].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [update current user information]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool UpdateCurrentUserInfo { get; set; }
    }

}
