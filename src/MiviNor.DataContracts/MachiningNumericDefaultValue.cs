/*
 * Wraps one nullable decimal default value so it can travel as a data contract.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MachiningNumericDefaultValue : IMachiningNumericDefaultValue
    {
        #region IMachiningNumericDefaultValue members

        [DataMember]
        public decimal? Value { get; set; }

        #endregion
    }
}
