/*
 * Contracts for a pairwise check between order numbers. FitsWithRequest sends a brand and a list
 * of FitsWithPair entries. FitsWithResult returns FitsWithPairResult entries and an error message
 * string. PairId appears in both the pair and its result and is the field that links them. Each
 * class fixes its member order with Order.
 */
namespace MiviNor.DataContracts.ToolSvc
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class FitsWithPair
    {
        [DataMember(Order=1)]
        public int PairId { get; set; }
        [DataMember(Order=2)]
        public string OrderNumber1 { get; set; }
        [DataMember(Order=3)]
        public string OrderNumber2 { get; set; }
    }

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class FitsWithPairResult
    {
        [DataMember(Order = 1)]
        public int PairId { get; set; }
        [DataMember(Order = 2)]
        public bool IsFitsWith { get; set; }
    }

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class FitsWithRequest
    {
        [DataMember(Order=1)]
        public string Brand { get; set; }
        [DataMember(Order=2)]
        public List<FitsWithPair> Pairs { get; set; }
    }

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class FitsWithResult
    {
        [DataMember(Order = 1)]
        public List<FitsWithPairResult> Pairs { get; set; }
        [DataMember(Order = 2)]
        public string ErrorMessage { get; set; }
    }
}
