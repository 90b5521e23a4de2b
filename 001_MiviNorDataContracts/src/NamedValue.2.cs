using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Carries a name with either a numeric or a string value. Both value members are optional on
    /// the wire.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    public class NamedValue : INamedValue
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public decimal? NumericValue { get; set; }
        [DataMember]
        public string StringValue { get; set; }
    }
}
