/*
 * Declares the client contract for exporting tool assemblies and single tool items as streams in
 * several file formats. It also covers reading and writing a tool item's extension length delta in
 * a chosen unit system. The interface inherits IServiceClient, and every member takes the
 * application settings first.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using System.Collections.Generic;
using System.IO;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IToolAssemblyClient : IServiceClient
    {
        /// <summary>
        /// The DWG and STL downloads take the whole assembly object, while the STEP and SVG profile
        /// downloads identify the assembly only by its id and brand list; a null complexity is
        /// allowed wherever ModelComplexity is nullable.
        /// </summary>
        Stream DownloadAssemblyAsDwg(IApplicationSettings applicationSettings, IToolAssembly assembly, FileType fileType, bool zipped, bool forUserSave, bool ignoreCache, ModelComplexity? complexity, TwoDDrawingType drawingType);
        Stream DownloadAssemblyAsStep(IApplicationSettings applicationSettings, long assemblyId, List<Brand> assemblyBrands, bool zipped, bool forUserSave, bool ignoreCache, ModelComplexity? complexity);
        Stream DownloadAssemblyAsStl(IApplicationSettings applicationSettings, IToolAssembly assembly, bool zipped, double triangulationCoeff, bool forUserSave, bool ignoreCache, ModelComplexity? complexity);
        Stream DownloadAssemblyAsSvgProfile(IApplicationSettings applicationSettings, long assemblyId, List<Brand> assemblyBrands, bool zipped, bool forUserSave, bool ignoreCache);
        Stream DownloadToolItemObjectAsSvgProfile(IApplicationSettings applicationSettings, long objectId, Brand brand, bool zipped, bool forUserSave, bool ignoreCache);
        decimal GetToolItemExtensionLengthDelta(IApplicationSettings applicationSettings, IToolItemInfo toolItemInfo, Units unit);
        /// <summary>
        /// The write takes the extension as a decimal plus its unit, returns a bool, and accepts an
        /// optional OnResult&lt;bool&gt; callback that defaults to null.
        /// </summary>
        bool SetToolItemExtensionLengthDelta(IApplicationSettings applicationSettings, IToolItemInfo toolItemInfo, decimal extension, Units unit, OnResult<bool> result = null);
    }
}
