/*
 * Client for the remote ToolAssembly service that fetches model file names, model streams, model
 * timestamps and tool-extension lengths. Each method builds a query string from the settings'
 * current query context, usually narrowed to the assembly's brands, then appends call-specific
 * parameters. Typed results come from WebAccessor.Get or Post, and files come as streams from
 * WebAccessor.DownloadData. ServiceName, WebAccessor and MiviNorClient are inherited from
 * ServiceClient. Most failures are rethrown through MiviNorClient.WrapException, but some methods
 * return null instead: the mesh download on 404, both timestamp queries on any error, and the
 * extension-info query unless a debugger is attached.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;
using MiviNor.DataContracts;
using MiviNor.DataContracts.Models;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Models;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace MiviNor.Client.Services.Remote
{
	public class ToolAssemblyClient : ServiceClient, IToolAssemblyClient
	{
		/// <summary>
		/// The service path given to the base constructor is what every request below addresses
		/// through ServiceName.
		/// </summary>
		public ToolAssemblyClient(IMiviNorClient miviNorClient) : base(miviNorClient, "/ToolAssembly.svc")
		{
		}

		/// <summary>
		/// Scopes the query to the assembly's brands and adds its id and the optional complexity,
		/// then reads the server's reply as a plain string.
		/// </summary>
		public string StlAssemblyFilename(IApplicationSettings applicationSettings, IToolAssembly assembly, ModelComplexity? complexity)
		{
			try
			{
				return WebAccessor.Get<string>(ServiceName, "StlAssemblyFilename", new QueryStringBuilder(
					new QueryContext(applicationSettings.CurrentQueryContext, assembly.Info.Brands)).AddToolAssemblyId(assembly.Info.Id).AddComplexity(complexity).ToString());
			}
			catch (Exception exc)
			{
				throw MiviNorClient.WrapException(exc);
			}
		}

		/// <summary>
		/// Unlike StlAssemblyFilename, this returns a structured file info and can include the
		/// assembly's selected item in the query.
		/// </summary>
		public IToolAssemblyModelFileInfo MeshAssemblyFilename(IApplicationSettings applicationSettings, IToolAssembly assembly, ModelComplexity? complexity, bool supportsSelectedItemsView)
		{
			try
			{
				var builder = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, assembly.Info.Brands)).AddToolAssemblyId(assembly.Info.Id).AddComplexity(complexity);
				// The selected item goes into the query only when the caller's view supports it,
				// so other callers get the whole-assembly model.
				if (supportsSelectedItemsView) builder.AddSelectedItem(assembly.SelectedItem);
				return WebAccessor.Get<ToolAssemblyModelFileInfo>(ServiceName, "MeshAssemblyFilename", builder.ToString());
			}
			catch (Exception exc)
			{
				throw MiviNorClient.WrapException(exc);
			}
		}

		/// <summary>
		/// Takes a raw id and brand list instead of an IToolAssembly, so callers need no loaded
		/// assembly object.
		/// </summary>
		public Stream DownloadAssemblyAsStep(IApplicationSettings applicationSettings, long assemblyId, List<Brand> assemblyBrands, bool zipped, bool forUserSave, bool ignoreCache, ModelComplexity? complexity)
		{
			try
			{
				var builder = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, assemblyBrands))
					.AddToolAssemblyId(assemblyId)
					.AddZipped(zipped)
					.AddForUserSave(forUserSave)
					.AddIgnoreCache(ignoreCache)
					.AddComplexity(complexity);
				// Concatenating the builder uses its ToString, which yields the same query text
				// that the Get calls receive explicitly.
				return WebAccessor.DownloadData(ServiceName + "/GetAssemblyAsStep?" + builder);
			}
			catch (Exception exc)
			{
				throw MiviNorClient.WrapException(exc);
			}
		}

		/// <summary>
		/// Same request shape as the STEP download but without a complexity parameter.
		/// </summary>
		public Stream DownloadAssemblyAsSvgProfile(IApplicationSettings applicationSettings, long assemblyId, List<Brand> assemblyBrands, bool zipped, bool forUserSave, bool ignoreCache)
		{
			try
			{
				var builder = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, assemblyBrands))
					.AddToolAssemblyId(assemblyId)
					.AddZipped(zipped)
					.AddForUserSave(forUserSave)
					.AddIgnoreCache(ignoreCache);
				return WebAccessor.DownloadData(ServiceName + "/GetAssemblyAsSvgProfile?" + builder);
			}
			catch (Exception exc)
			{
				throw MiviNorClient.WrapException(exc);
			}
		}

		/// <summary>
		/// Addresses a single tool item object by object id, and wraps its one brand in a list
		/// because QueryContext takes a brand list.
		/// </summary>
		public Stream DownloadToolItemObjectAsSvgProfile(IApplicationSettings applicationSettings, long objectId, Brand brand, bool zipped, bool forUserSave, bool ignoreCache)
		{
			try
			{
				var builder = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, new List<Brand> { brand }))
					.AddObjectId(objectId)
					.AddZipped(zipped)
					.AddForUserSave(forUserSave)
					.AddIgnoreCache(ignoreCache);
				return WebAccessor.DownloadData(ServiceName + "/GetToolItemObjectAsSvgProfile?" + builder);
			}
			catch (Exception exc)
			{
				throw MiviNorClient.WrapException(exc);
			}
		}

		public ToolAssemblyTypeAndComplexities GetToolAssemblyTypeAndComplexities(IApplicationSettings applicationSettings, IToolAssembly assembly)
		{
			try
			{
				// Uses the current query context without brand narrowing, unlike most calls in
				// this class.
				var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddToolAssemblyId(assembly.Info.Id);
				return WebAccessor.Get<ToolAssemblyTypeAndComplexities>(ServiceName, "GetToolAssemblyTypeAndComplexities", builder.ToString());
			}
			catch (Exception exc)
			{
				throw MiviNorClient.WrapException(exc);
			}
		}
		
		/// <summary>
		/// Adds the target file type and 2D drawing type to the usual download parameters.
		/// </summary>
		public Stream DownloadAssemblyAsDwg(IApplicationSettings applicationSettings, IToolAssembly assembly, FileType fileType, bool zipped, bool forUserSave, bool ignoreCache, ModelComplexity? complexity, TwoDDrawingType drawingType)
		{
			try
			{
				var builder = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, assembly.Info.Brands))
					.AddToolAssemblyId(assembly.Info.Id)
					.AddFileType(fileType)
					.AddZipped(zipped)
					.AddForUserSave(forUserSave)
					.AddIgnoreCache(ignoreCache)
					.AddComplexity(complexity)
					.AddDrawingType(drawingType);
				return WebAccessor.DownloadData(ServiceName + "/GetAssemblyAsDwg?" + builder);
			}
			catch (Exception exc)
			{
				throw MiviNorClient.WrapException(exc);
			}
		}

		public Stream DownloadAssemblyAsStl(IApplicationSettings applicationSettings, IToolAssembly assembly, bool zipped, double triangulationCoeff, bool forUserSave, bool ignoreCache, ModelComplexity? complexity)
		{
			try
			{
				// The triangulation coefficient is sent with the request, so the server controls
				// the tessellation.
				var builder = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, assembly.Info.Brands))
					.AddToolAssemblyId(assembly.Info.Id)
					.AddTriangulationCoeff(triangulationCoeff)
					.AddZipped(zipped)
					.AddForUserSave(forUserSave)
					.AddIgnoreCache(ignoreCache)
					.AddComplexity(complexity);
				return WebAccessor.DownloadData(ServiceName + "/GetAssemblyAsStl?" + builder);
			}
			catch (Exception exc)
			{
				throw MiviNorClient.WrapException(exc);
			}
		}

		/// <summary>
		/// Performs a conditional download: ifModifiedSinceUtc goes out with the request, and the
		/// server's last-modified time comes back through lastModifiedUtc.
		/// </summary>
		public Stream DownloadAssemblyAsMesh(IApplicationSettings applicationSettings, IToolAssembly assembly, bool zipped, double triangulationCoeff, bool forUserSave, bool ignoreCache, out DateTime? lastModifiedUtc, ModelComplexity? complexity, bool supportsSelectedItemsView, DateTime? ifModifiedSinceUtc = null)
		{
			// An out parameter must be assigned on every path, including the 404 return and the
			// rethrow, so it starts as null.
			lastModifiedUtc = null;
			try
			{
				var builder = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, assembly.Info.Brands))
					.AddToolAssemblyId(assembly.Info.Id)
					.AddTriangulationCoeff(triangulationCoeff)
					.AddZipped(zipped)
					.AddForUserSave(forUserSave)
					.AddIgnoreCache(ignoreCache)
					.AddComplexity(complexity);
				if (supportsSelectedItemsView) builder.AddSelectedItem(assembly.SelectedItem);
				// The context object carries the if-modified-since value into DownloadData and
				// holds the response's last-modified value afterwards.
				var httpGetContext = new CachedHttpGetContext(ifModifiedSinceUtc);
				var retVal = WebAccessor.DownloadData(ServiceName + "/GetAssemblyAsMesh?" + builder, httpGetContext);
				// This is read only after DownloadData returns, because the context is filled in
				// during the request.
				lastModifiedUtc = httpGetContext.LastModifiedUtc;
				return retVal;
			}
			catch (Exception exc)
			{
				// A 404 from the server is treated as no model and becomes a null stream with
				// lastModifiedUtc left null. Every other error is wrapped and rethrown.
				if (exc.IsHttpStatusCode(HttpStatusCode.NotFound)) return null;
				throw MiviNorClient.WrapException(exc);
			}
		}

		public ISet<ModelComplexity> ListAvailableModelComplexities(IApplicationSettings applicationSettings, IToolAssembly assembly)
		{
			try
			{
				var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddToolAssemblyId(assembly.Info.Id);
				var complexities = new HashSet<ModelComplexity>();
				// The server returns complexity names as strings. Each name is converted with
				// Enum.Parse, which is case-sensitive and throws on an unknown name; that
				// exception is then wrapped by the catch below.
				foreach (var complexity in WebAccessor.Get<List<string>>(ServiceName, "ListAvailableModelComplexities", builder.ToString()))
				{
					// Adding to a HashSet drops repeats, so a reply naming the same complexity
					// twice yields a set with one entry.
					complexities.Add((ModelComplexity) Enum.Parse(typeof(ModelComplexity), complexity));
				}

				return complexities;
			}
			catch (Exception exc)
			{
				throw MiviNorClient.WrapException(exc);
			}
		}

		public DateTime? GetMostRecentModelUtc(IApplicationSettings applicationSettings, IToolAssembly assembly, ModelComplexity? complexity)
		{
			try
			{
				var builder = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, assembly.Info.Brands)).AddToolAssemblyId(assembly.Info.Id).AddComplexity(complexity);
				// The non-nullable DateTime result converts implicitly to the nullable return
				// type.
				return WebAccessor.Get<DateTime>(ServiceName, "GetMostRecentModelUtc", builder.ToString());
			}
			catch (Exception)
			{
				// Any failure, including network errors, becomes null, so callers cannot tell "no
				// timestamp" apart from "request failed".
				return null;
			}
		}

		public DateTime? GetMostRecentModelExtensionChangeUtc(IApplicationSettings applicationSettings, IToolAssembly assembly)
		{
			try
			{
				var builder = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, assembly.Info.Brands)).AddToolAssemblyId(assembly.Info.Id);
				return WebAccessor.Get<DateTime>(ServiceName, "GetMostRecentModelExtensionChangeUtc", builder.ToString());
			}
			catch (Exception)
			{
				// Swallows every exception in the same way as GetMostRecentModelUtc.
				return null;
			}
		}

		public bool SetToolItemExtensionLengthDelta(IApplicationSettings applicationSettings, IToolItemInfo toolItemInfo, decimal extension, Units unit, OnResult<bool> result = null)
		{
			try
			{
				var builder = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, new List<Brand> { toolItemInfo.Brand }, units: unit)).AddToolItemId(toolItemInfo.Id).AddExtensionLength(extension);
				// Posts a dictionary with one entry mapping this tool item's id to the extension
				// value, tagged with the unit. The optional result callback is passed through to
				// Post.
				return WebAccessor.Post<ToolExtensionInfoDictionary, Boolean>(ServiceName, "SetToolItemExtensionLengthDelta", null, new ToolExtensionInfoDictionary { ToolItemToExtensionValue = new Dictionary<Int64, Decimal> { { toolItemInfo.Id, extension } }, Unit = unit }, result);
			}
			catch (Exception exc)
			{
				throw MiviNorClient.WrapException(exc);
			}
		}

		public decimal GetToolItemExtensionLengthDelta(IApplicationSettings applicationSettings, IToolItemInfo toolItemInfo, Units unit)
		{
			try
			{
				var builder = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, new List<Brand> { toolItemInfo.Brand }, units: unit)).AddToolItemIds(new List<long> { toolItemInfo.Id });
				var result = WebAccessor.Get<ToolExtensionInfoDictionary>(ServiceName, "GetToolItemExtensionLengthDelta", builder.ToString());
				// First throws InvalidOperationException if the server returns an empty
				// dictionary, and the catch wraps that exception. When several entries come back,
				// only the first is used.
				var first = result.ToolItemToExtensionValue.First();
				return first.Value;
			}
			catch (Exception exc)
			{
				throw MiviNorClient.WrapException(exc);
			}
		}


        public Dictionary<long, IToolExtensionInfo> GetToolItemsExtensionLengthInfos(IApplicationSettings applicationSettings, IToolAssembly toolAssembly,Units unit)
        {
            try
            {
                var builder = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, toolAssembly.Info.Brands, units: unit)).AddToolAssemblyId(toolAssembly.Info.Id);
                var result = WebAccessor.Get<ToolExtensionInfoDictionary>(ServiceName, "GetToolItemsExtensionLengthInfos", builder.ToString());
                // Keys are copied unchanged and each value is cast to its interface, so the new
                // dictionary keeps the server's item-id keys.
                return result.ToolExtensionInfos.ToDictionary(p => p.Key, p => (IToolExtensionInfo)p.Value);
            }
            catch (Exception exc)
            {
                // With a debugger attached, errors surface as wrapped exceptions. In normal runs
                // this method returns null, which callers must check for.
                if (System.Diagnostics.Debugger.IsAttached)
                    throw MiviNorClient.WrapException(exc);
                else
                    return null;
            }
        }
	}
}
