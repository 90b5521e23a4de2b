/*
 * Adapts the remote tool-assembly client so callers can omit the settings argument: each public
 * method here checks that the tool-selection client exists and is logged in, fills in its
 * application settings when none are given, and forwards to the overload that takes the settings
 * first. The shared client-state object is therefore needed both for the login check and as the
 * default settings source. Some methods also reshape results: the filename lookups turn any
 * exception into an empty string or null, and the STL and mesh downloads rewind the returned
 * stream.
 */
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.DrateDex;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Models;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using System;
using System.Collections.Generic;

namespace MiviNor.Client.Services.RemoteWrapper
{
    public class ToolAssemblyClientWrapper : Remote.ToolAssemblyClient, IToolAssemblyClientWrapper
    {
        /// <summary>
        /// Supplies both the login flag and the default application settings.
        /// </summary>
        private IToolSelectionClient _clientState;
        /// <summary>
        /// False when no client state was given or it reports not logged in.
        /// </summary>
        private bool StateIsValid
        {
            get
            {
                return _clientState != null && _clientState.LoggedIn;
            }
        }

        /// <summary>
        /// The tool-selection client is stored as given, with no null check; a null value makes
        /// every guarded method throw ClientException.
        /// </summary>
        public ToolAssemblyClientWrapper(IToolSelectionClient clientState, IMiviNorClient miviNorClient) : base(miviNorClient)
        {
            _clientState = clientState;
        }

        /// <summary>
        /// Returns an empty string instead of throwing when the lookup fails. The not-initialized
        /// ClientException is raised before the try block, so it still reaches the caller.
        /// </summary>
        public string StlAssemblyFilename(IToolAssembly assembly, ModelComplexity? complexity, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid) throw new ClientException("Initialize the ToolSelector before using it.");
            if (applicationSettings is null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            try
            {
                // Forwards with settings placed first; any exception from this call is swallowed
                // below.
                return StlAssemblyFilename(applicationSettings, assembly, complexity);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns null when the lookup throws. A null result therefore also means a failed lookup,
        /// and callers cannot tell it apart from a lookup that returned no info.
        /// </summary>
        public virtual IToolAssemblyModelFileInfo MeshAssemblyFilename(IToolAssembly assembly, ModelComplexity? complexity, bool supportsSelectedItemsView, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid) throw new ClientException("Initialize the ToolSelector before using it.");
            if (applicationSettings is null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            IToolAssemblyModelFileInfo fileInfo = null;
            try
            {
                fileInfo = MeshAssemblyFilename(applicationSettings, assembly, complexity, supportsSelectedItemsView);
            }
            catch (Exception)
            {
                return null;
            }

            return fileInfo;
        }

        /// <summary>
        /// Passes every argument through unchanged after the login check and the settings fallback,
        /// and returns the stream as produced.
        /// </summary>
        public System.IO.Stream DownloadAssemblyAsStep(long assemblyId, List<MiviNor.Enumerations.Enum.Brand> assemblyBrands, bool zipped, bool forUserSave, bool ignoreCache, ModelComplexity? complexity, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid) throw new ClientException("Initialize the ToolSelector before using it.");
            if (applicationSettings is null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            return DownloadAssemblyAsStep(applicationSettings, assemblyId, assemblyBrands, zipped, forUserSave, ignoreCache, complexity);
        }

        /// <summary>
        /// Follows the same guard and fallback as the STEP download, without a complexity argument.
        /// </summary>
        public System.IO.Stream DownloadAssemblyAsSvgProfile(long assemblyId, List<MiviNor.Enumerations.Enum.Brand> assemblyBrands, bool zipped, bool forUserSave, bool ignoreCache, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid) throw new ClientException("Initialize the ToolSelector before using it.");
            if (applicationSettings is null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            return DownloadAssemblyAsSvgProfile(applicationSettings, assemblyId, assemblyBrands, zipped, forUserSave, ignoreCache);
        }

        public System.IO.Stream DownloadAssemblyAsDwg(IToolAssembly assembly, FileType fileType, bool zipped, bool forUserSave, ModelComplexity? complexity, TwoDDrawingType drawingType, bool ignoreCache, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid) throw new ClientException("Initialize the ToolSelector before using it.");
            if (applicationSettings is null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            
            // The forwarded argument order differs from this method's own parameters: ignoreCache
            // moves ahead of complexity, and drawingType goes last.
            return DownloadAssemblyAsDwg(applicationSettings, assembly, fileType, zipped, forUserSave, ignoreCache, complexity, drawingType);
        }

        /// <summary>
        /// Unlike the mesh download, the result is rewound without a null check.
        /// </summary>
        public System.IO.Stream DownloadAssemblyAsStl(IToolAssembly assembly, bool zipped, double triangulationCoeff, bool forUserSave, ModelComplexity? complexity, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid) throw new ClientException("Initialize the ToolSelector before using it.");
            if (applicationSettings is null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            // A fixed false is passed in the position after forUserSave, so callers cannot set
            // that flag through this overload.
            System.IO.Stream result_stream = DownloadAssemblyAsStl(applicationSettings, assembly, zipped, triangulationCoeff, forUserSave, false, complexity);

            // Sets the position back to the start so the caller reads the whole model, not from
            // wherever writing left off.
            result_stream.Position = 0;

            return result_stream;
        }

        /// <summary>
        /// The last-modified time is passed straight through as an out value. ifModifiedSinceUtc
        /// defaults to null and is forwarded as given.
        /// </summary>
        public System.IO.Stream DownloadAssemblyAsMesh(IToolAssembly assembly, bool zipped, double triangulationCoeff, bool forUserSave, out DateTime? lastModifiedUtc, ModelComplexity? complexity, bool supportsSelectedItemsView, DateTime? ifModifiedSinceUtc = null, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid) throw new ClientException("Initialize the ToolSelector before using it.");
            if (applicationSettings is null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            // As with the STL download, a fixed false follows forUserSave.
            System.IO.Stream result_stream = DownloadAssemblyAsMesh(applicationSettings, assembly, zipped, triangulationCoeff, forUserSave, false, out lastModifiedUtc, complexity, supportsSelectedItemsView, ifModifiedSinceUtc);

            // A null stream is returned as is, and only a non-null stream is rewound to position
            // 0.
            if (result_stream != null)
            {
                result_stream.Position = 0;
            }

            return result_stream;
        }

        /// <summary>
        /// Returns the set of complexities from the settings-first overload unchanged.
        /// </summary>
        public System.Collections.Generic.ISet<MiviNor.Enumerations.Enum.ModelComplexity> ListAvailableModelComplexities(IToolAssembly assembly, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid) throw new ClientException("Initialize the ToolSelector before using it.");
            if (applicationSettings is null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            return ListAvailableModelComplexities(applicationSettings, assembly);
        }

        /// <summary>
        /// Maps to GetMostRecentModelUtc. The complexity defaults to null when the caller omits it.
        /// </summary>
        public DateTime? GetAssemblyModelUtc(IToolAssembly toolAssembly, ModelComplexity? complexity = null, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid) throw new ClientException("Initialize the ToolSelector before using it.");
            if (applicationSettings is null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            return GetMostRecentModelUtc(applicationSettings, toolAssembly, complexity);
        }

        /// <summary>
        /// Maps to GetMostRecentModelExtensionChangeUtc after the same guard and settings fallback.
        /// </summary>
        public DateTime? GetAssemblyModelExtensionChangeUtc(IToolAssembly toolAssembly, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid) throw new ClientException("Initialize the ToolSelector before using it.");

            if (applicationSettings is null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            return GetMostRecentModelExtensionChangeUtc(applicationSettings, toolAssembly);
        }

        /// <summary>
        /// Only applies the settings fallback and runs no login check. The settings parameter has
        /// no default, so callers must pass null explicitly to get the client's own settings. The
        /// result is a dictionary keyed by long ids, taken from GetToolItemsExtensionLengthInfos.
        /// </summary>
        public Dictionary<long, IToolExtensionInfo> GetToolItemsExtensionInfo(IToolAssembly toolAssembly, IApplicationSettings applicationSettings, Units unit)
        {
            if (applicationSettings is null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            return GetToolItemsExtensionLengthInfos(applicationSettings, toolAssembly, unit);
        }
    }
}
