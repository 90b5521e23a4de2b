/*
 * A model file name and the components missing from the tool assembly model.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.Models
{
    public interface IToolAssemblyModelFileInfo
    {
        string Filename { get; set; }
        List<IToolAssemblyModelMissingComponent> MissingComponents { get; set; }
    }
}
