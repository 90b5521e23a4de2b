using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.CustomSolution;

namespace MiviNor.DataContracts.CustomSolution
{
    [DataContract(Namespace = "MiviNor.DataContracts.CustomSolution")]
    public class CustomToolVcDataInfo : ICustomToolVcDataInfo
    {
        /// <summary>
        /// Name and value are both strings; any typing or unit of the parameter value is left to
        /// the consumer.
        /// </summary>
        [DataMember]
        public string ToolParameterName { get; set; }

        [DataMember]
        public string ToolParameterValue { get; set; }

        [DataMember]
        public string Author { get; set; }
    }
}
