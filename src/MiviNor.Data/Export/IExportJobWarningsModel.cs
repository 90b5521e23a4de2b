/*
 * Declares an export job contract exposing a settable list of tool-assembly warnings and a
 * read-only Any flag.
 */
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface.ExportJob;

namespace MiviNor.Data.Export
{
    public interface IExportJobWarningsModel
    {
        List<IToolAssemblyWarnings> Warnings { get; set; }

        Boolean Any { get; }
    }
}
