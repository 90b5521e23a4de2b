/*
 * Invoice language option made of an integer id, a name, a description and a LanguageId enum
 * value.
 */
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.Oav;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public class InvoiceLanguageInfo : IInvoiceLanguageInfo
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public LanguageId Language { get; set; }
    }
}
