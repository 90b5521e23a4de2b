/*
 * Stores one feature attached to a tool assembly, with its parameters and values held as strings
 * and its modification date.
 */
using System;

namespace MiviNor.DataContractsInterface
{
    public interface IToolAssemblyFeatureInfo
    {
        long ToolAssemblyId { get; set; }
        int FeatureId { get; set; }
        string FeatureParameters { get; set; }
        string FeatureValues { get; set; }
        DateTime DateModified { get; set; }
    }
}
