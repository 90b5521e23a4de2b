using MiviNor.Enumerations.Constants;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    /// <summary>
    /// All members are public fields, serialized the same as properties. InvoiceId and
    /// PaymentHistoryId are long?, so null means not set, unlike McCartPaymentInfo, where the same
    /// ids default to 0. WarningsAndErrors arrives as null when nothing was sent.
    /// </summary>
    [DataContract(Namespace = Namespaces.PaymentDataContractsNamespace)]
    public class McPaymentChargeInfo
    {
        #region Data members
        /// <summary>
        /// Indicates if there was a warning or error when trying to charge for the whole cart, and if the error is
        /// retryable.
        /// </summary>
        [DataMember]
        public McPaymentChargeStatus PaymentChargeStatus;
                        
        /// <summary>
        /// Warnings and retryable errors, if any.
        /// Key: Constants.AppMessageType
        /// Value: List of strings (a period is appended in the UI, so no period currently should follow any 
        /// given string that wouldn't mind the period appended, but help should be consulted later.)
        /// </summary>
        [DataMember]
        public Dictionary<AppMessageType, List<string>> WarningsAndErrors;

        /// <summary>
        /// If PaymentChargeStatus is Success and the source is not Google Pay or Apple Pay,
        /// this invoice ID is for future rerunning the charge of a failed order, after updating the template.
        /// </summary>
        [DataMember]
        public long? InvoiceId;

        /// <summary>
        /// If PaymentChargeStatus is Success and the source is not Google Pay or Apple Pay,
        /// this payment history ID is for future SCA of a failed order, after updating the template.
        /// </summary>
        [DataMember]
        public long? PaymentHistoryId;
        #endregion
    }
}
