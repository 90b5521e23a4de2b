using System;

using System.Runtime.Serialization;
using System.Security.Principal;

namespace MiviNor.DataContracts
{
    using McEnum = MiviNor.Enumerations.Enum;
    using Oav = MiviNor.Enumerations.Oav;


    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MaterialStandardSearch
    {
        /* *************************** Public methods and properties *************** */
        /// <summary>
        /// Name part of the Standard
        /// </summary>
        [DataMember]
        public String Name { get; set; }

        /// <summary>
        /// Standard part of the Standard
        /// </summary>
        [DataMember]
        public String Standard { get; set; }

        [DataMember]
        public McEnum.Brand Brand { get; set; }

        /// <summary>
        /// This reads as 0 when the sender leaves it unset, so 0 cannot be told apart from "no id".
        /// </summary>
        [DataMember]
        public int MaterialId { get; set; }
    }
}
