/*
 * Carries three serializable lists: valid enum values as strings, language-specific descriptions
 * and image ids.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MachiningValidEnumValue : IMachiningValidEnumValue
    {
        #region IMachiningValidEnumValue members

        /// <summary>
        /// The lists are separate members, so any pairing of entries by position is left to the
        /// code that fills and reads them.
        /// </summary>
        [DataMember]
        public List<string> ValidEnumValues { get; set; }

        [DataMember]
        public List<string> ValidEnumLangSpecDescriptions { get; set; }

        [DataMember]
        public List<int> ValidEnumImageIds { get; set; }

        #endregion
    }
}
