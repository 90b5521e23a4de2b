using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// A plain pair of strings with no implied relation between them.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    public class StringPair : IStringPair
    {
        [DataMember]
        public string FirstString { get; set; }
        [DataMember]
        public string SecondString { get; set; }
    }
}
