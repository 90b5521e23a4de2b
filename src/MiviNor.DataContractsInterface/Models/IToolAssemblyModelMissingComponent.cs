/*
 * Identifies a missing component by its catalog number, material number and grade.
 */
using System;

namespace MiviNor.DataContractsInterface.Models
{
    public interface IToolAssemblyModelMissingComponent
    {
        String CatalogNumber { get; }
        String MaterialNumber { get; }
        String Grade { get; }
    }
}
