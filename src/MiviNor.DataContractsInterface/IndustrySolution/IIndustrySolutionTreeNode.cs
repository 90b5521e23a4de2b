/*
 * One tree node as a database object: a name and its English name, a description, primary images,
 * terminal and active flags and a node count.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.IndustrySolution
{
    public interface IIndustrySolutionTreeNode : IDatabaseObject
    {
        string NodeName { get; set; }
        string NodeNameEnglish { get; set; }
        string Description { get; set; }
        List<string> PrimaryImages { get; set;  }
        bool IsTerminalNode { get; set; }
        bool IsActive { get; set; }
        int NodeCount { get; set; }
    }
}
