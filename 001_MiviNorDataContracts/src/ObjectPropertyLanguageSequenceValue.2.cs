#region

using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;

#endregion

namespace MiviNor.DataContracts
{
    /// <summary>
    /// A property value with an optional sequence and language.
    /// </summary>
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    public class ObjectPropertyLanguageSequenceValue : ObjectPropertyValue, IObjectPropertyLanguageSequenceValue
    {
        #region Properties

        [DataMember]
        public int? Sequence { get; set; }

        [DataMember]
        public LanguageId? LanguageId { get; set; }

        #endregion
    }
}
