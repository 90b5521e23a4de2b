/*
 * Pairs a name with a value held as a nullable decimal, as a string, or both; nothing here decides
 * which one applies.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class NamedValue : INamedValue
    {
        #region INamedValue members

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public decimal? NumericValue { get; set; }

        [DataMember]
        public string StringValue { get; set; }

        #endregion
    }
}
