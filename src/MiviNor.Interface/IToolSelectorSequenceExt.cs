/*
 * Links a tool selector sequence to its machining feature and operations;
 * IToolAssembly.EvaluateMachiningSequence takes one as input.
 */
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContractsInterface.RuleEngine;
using System.Collections.Generic;

namespace MiviNor.Interface
{
    public interface IToolSelectorSequenceExt
    {
        IMachiningFeature Feature { get; }
        IToolSelectorSequence Info { get; }
        IList<IToolSelectorOperation> Operations { get; }
    }
}
