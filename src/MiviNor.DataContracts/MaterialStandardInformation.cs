/*
 * Names one material standard for a brand and language, together with the list of designations
 * under it. MaterialsList carries a list of these.
 */
namespace MiviNor.DataContracts
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using McEnum = MiviNor.Enumerations.Enum;
    using Oav = MiviNor.Enumerations.Oav;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MaterialStandardInformation
    {
        /* ******************************* Properties ****************************** */
        [DataMember]
        public McEnum.Brand Brand { get; set; }

        [DataMember]
        public Oav.LanguageId Language { get; set; }

        [DataMember]
        public string StandardName { get; set; }

        [DataMember]
        public List<string> Designations { get; set; }
    }
}
