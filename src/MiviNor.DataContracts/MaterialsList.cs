/*
 * A material catalogue for one brand and language. It holds a list of standards, each with its own
 * designations, and a separate list of group names as plain strings.
 */
namespace MiviNor.DataContracts
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using McEnum = MiviNor.Enumerations.Enum;
    using Oav = MiviNor.Enumerations.Oav;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MaterialsList
    {
        /* ******************************** Properties ******************************* */
        [DataMember]
        public McEnum.Brand Brand { get; set; }

        [DataMember]
        public Oav.LanguageId Language { get; set; }

        [DataMember]
        public List<MaterialStandardInformation> Standards { get; set; }

        [DataMember]
        public List<string> Groups { get; set; }
    }
}
