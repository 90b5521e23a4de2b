/*
 * Carries what is needed to send an inquiry: the query context, a part number, the target software
 * and a free-text message from the user.
 */
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class SendInquiryContext
    {
        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public string PartNumber { get; set; } 

        [DataMember]
        public string TargetSoftware { get; set; } 

        [DataMember]
        public string UserMessage {get; set;}
    }
}
