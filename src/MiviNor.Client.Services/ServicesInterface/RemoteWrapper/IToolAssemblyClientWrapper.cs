/*
 * Declares a client contract that extends IToolAssemblyClient with mesh downloads of a tool
 * assembly, the model file info for such a mesh, and extension info for the assembly's tool items
 * keyed by a long id.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Models;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using System;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.RemoteWrapper
{
    public interface IToolAssemblyClientWrapper : IToolAssemblyClient
    {
        /// <summary>
        /// Returns the mesh as a Stream and the model's last modified time through the out
        /// parameter. ifModifiedSinceUtc and the settings are optional and default to null.
        /// </summary>
        System.IO.Stream DownloadAssemblyAsMesh(IToolAssembly assembly, bool zipped, double triangulationCoeff, bool forUserSave, out DateTime? lastModifiedUtc, ModelComplexity? complexity, bool supportsSelectedItemsView, DateTime? ifModifiedSinceUtc = null, IApplicationSettings applicationSettings = null);
        Dictionary<long, IToolExtensionInfo> GetToolItemsExtensionInfo(IToolAssembly toolAssembly, IApplicationSettings applicationSettings, Units unit);
        IToolAssemblyModelFileInfo MeshAssemblyFilename(IToolAssembly assembly, ModelComplexity? complexity, bool supportsSelectedItemsView, IApplicationSettings applicationSettings = null);
    }
}
