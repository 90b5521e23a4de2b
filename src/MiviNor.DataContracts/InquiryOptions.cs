/*
 * Lists the export partners offered for an inquiry as dropdown options.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class InquiryOptions
    {
        [DataMember]
        public List<DropDownListOption> ExportPartners { get; set; }
    }
}
