/*
 * One dropdown entry, holding a value, a description and an image file name. InquiryOptions uses
 * these entries to list export partners.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class DropDownListOption : IDropDownListOption
    {
        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ImageFileName { get; set; }
    }
}
