/*
 * Resolves URIs for images named by id or by name, using a PNG cache folder on disk, in-memory URI
 * maps and the session's tools-tree data provider. An id lookup builds a file name, checks the
 * in-memory map, then the cache folder, and then asks the provider, passing the cached file's last
 * write time. Name lookups go straight to the provider, or to the application's packaged resources
 * when there is no session. `_imageCacheUri` is shared between threads, and disk reads and writes
 * are serialized on `_fileAccessMutex`. `_localCached` is filled only by `GetImageWithoutSession`
 * and read by `FindNonCachedLocal`.
 */
using System;
using Constants = MiviNor.Enumerations.Constants;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using MiviNor.API.Provider;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Enumerations;
using MiviNor.Interface;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.Services
{
	public class ImageCacheService : IImageCacheService
	{
		readonly IApplicationSettings _applicationSettings;
		ISession _session;
		/// <summary>
		/// Fetched from the provider on first use and kept; if the provider returns null, the next
		/// access tries again.
		/// </summary>
		ISession Session => _session ?? (_session = ApplicationObjectsProvider.Instance.Get<ISession>());

		/// <summary>
		/// Maps a cache file name (without ".png") to its URI, so a name seen once is not checked
		/// on disk again.
		/// </summary>
		readonly ConcurrentDictionary<string, Uri> _imageCacheUri = new ConcurrentDictionary<string, Uri>();
		private volatile object _fileAccessMutex = new object();
		/// <summary>
		/// Plain dictionary, not concurrent, written only by `GetImageWithoutSession`.
		/// </summary>
		private Dictionary<string, Uri> _localCached = new Dictionary<string, Uri>();

		public ImageCacheService(IApplicationSettings applicationSettings)
		{
			_applicationSettings = applicationSettings;
		}

		public static string MakeValidFileName(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return "";
			}

			// Escaped so that characters with regex meaning become literals inside the character
			// class.
			var invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
			// The trailing "+" collapses a run of invalid characters into one underscore, e.g.
			// "a//b" becomes "a_b".
			var invalidReStr = $@"[{invalidChars}]+";

			// Make filename valid
			return Regex.Replace(name, invalidReStr, "_");
		}

		public Uri FindSynchronous(int imageId, Constants.ImageGroup imageGroup, Enum.Brand brand = Enum.Brand.MiviNor, bool useRuleArea = false)
		{
			string name = CreateImageFileName(imageId, imageGroup);
			Logger.WriteLine(Logger.DebugEnum.Images, "Enter for ", name);
			Uri imageUri = FindLocally(name, out DateTime? lastModifiedUtc);
			// A hit in the memory map leaves the timestamp null and returns here without
			// contacting the server. A first hit on disk sets the timestamp, so the provider is
			// still asked, presumably to check for a newer image.
			if ((imageUri != null) && (!lastModifiedUtc.HasValue))
			{
				return imageUri;
			}

			ISession session = Session;
			if (session == null)
			{
				// Without a session, the local result (possibly null) is the best available.
				return imageUri;
			}

			var provider = (ToolsTreeDataProvider)session.Info.User.DataProvider.ToolsTreeDataProvider;
			return new Uri(provider.FindImageUri(imageId, brand, useRuleArea, lastModifiedUtc));
		}

		public Uri FindSynchronous(string imageName, Constants.ImageType imageType, Enum.Brand brand = Enum.Brand.MiviNor)
		{
			if (string.IsNullOrEmpty(imageName))
			{
				// The name is empty, so the default image is chosen by type alone.
				return LoadDefaultImage(imageName, imageType);
			}

			ISession session = Session;
			if (session == null)
			{
				// Without a session, the name is treated as a packaged resource path under
				// "resources/".
				return GetImageUriFromApplicationResources("resources/" + imageName);
			}

			var provider = (ToolsTreeDataProvider)session.Info.User.DataProvider.ToolsTreeDataProvider;
			return new Uri(provider.FindImageUri(imageName, brand));
		}

		public bool TryFindFromLocalOrServer(int imageId, Constants.ImageGroup imageGroup, out Uri imageUri, Enum.Brand brand = Enum.Brand.MiviNor, bool useRuleArea = false)
		{
			// Any exception from the lookup, such as a provider or URI failure, is swallowed and
			// reported as false.
			imageUri = null;
			try
			{
				imageUri = FindSynchronous(imageId, imageGroup, brand, useRuleArea);

				return imageUri != null;
			}
			catch (Exception)
			{

				return false;
			}
		}

		public bool TryFindFromLocalOrServer(string imageName, Constants.ImageType imageType, out Uri imageUri, Enum.Brand brand = Enum.Brand.MiviNor)
		{
			imageUri = null;
			try
			{
				imageUri = FindSynchronous(imageName, imageType, brand);

				return imageUri != null;
			}
			catch (Exception)
			{

				return false;
			}
		}

		public Uri GetImageWithoutSession(string imageName, Constants.ImageType imageType, IFileServiceClientWrapper fileClient, Enum.Brand brand = Enum.Brand.MiviNor)
		{
			if (string.IsNullOrEmpty(imageName))
			{
				return null;
			}

			// Requires the concrete `FileServiceClient`; any other implementation throws an
			// invalid cast here.
			string fileUri = ((MiviNor.Client.Services.Remote.FileServiceClient)fileClient).FileUri(_applicationSettings, imageName, brand);
			var imageUri = new Uri(fileUri);
			// Recorded so that `FindNonCachedLocal` can return this URI later without a session.
			_localCached[imageName] = imageUri;
			return imageUri;
		}

		public Uri GetImageUriFromApplicationResources(string name)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				return null;
			}

			return new Uri(string.Format("pack://application:8/MiviNorClientImageResources;component/{0}", name));
		}

		public Uri GetImageUriFromLocalStorage(string name, Constants.ImageType imageType, Enum.Brand brand)
		{
			return FindSynchronous(name, imageType, brand);
		}

		Uri StoreImage(Stream stream, string name, Constants.ImageType? imageType, DateTime? lastModifiedUtc)
		{
			Uri uri = null;
			if (stream != null)
			{
				// Writes the stream to the cache folder. A null stream or a null result falls back
				// to the default image for the type.
				uri = Set(stream, name, lastModifiedUtc);
			}

			return uri ?? LoadDefaultImage(name, imageType);
		}

		Uri FindLocally(string name, out DateTime? lastModifiedUtc)
		{
			// The timestamp is set only on a disk hit; both a memory hit and a miss leave it null,
			// which callers rely on.
			lastModifiedUtc = null;
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}

			Uri imageUri = null;
			string path = CommonUtil.GetCachePath() + "\\" + name + ".png";
			if (_imageCacheUri.ContainsKey(name))
			{
				if (_imageCacheUri.ContainsKey(name))
					imageUri = _imageCacheUri[name];
			}
			else
			{
				lock (_fileAccessMutex)
				{
					// A miss is not recorded, so a file that appears later is picked up on the
					// next call.
					if (!File.Exists(path))
						return null;

					// Returned so the server can compare it with its own copy; `Set` stamps files
					// with the server's time.
					lastModifiedUtc = File.GetLastWriteTimeUtc(path);
					imageUri = new Uri(path);
				}

				// `TryAdd` keeps the first entry if another thread added the same name meanwhile.
				if (!_imageCacheUri.ContainsKey(name))
					_imageCacheUri.TryAdd(name, imageUri);
			}

			return imageUri;
		}

		public Uri FindNonCachedLocal(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}

			if (_localCached.ContainsKey(name))
			{
				return _localCached[name];
			}

			return null;
		}
		public Uri FindNonCachedLocalById(int id, Constants.ImageGroup imageGroup)
		{
			string name = CreateImageFileName(id, imageGroup);
			return FindNonCachedLocal(name);
		}

		/// <summary>
		/// Defaults exist only for Product (also used when no type is given) and Artwork; any other
		/// type with no cached entry yields null.
		/// </summary>
		Uri LoadDefaultImage(string name, Constants.ImageType? imageType)
		{
			Uri imageUri = null;

			if (imageType.HasValue)
			{
				// With a type, the cache key becomes the type's name, and the passed name is
				// ignored.
				name = imageType.Value.ToString();
			}

			if (_imageCacheUri.ContainsKey(name))
			{
				imageUri = _imageCacheUri[name];
			}

			if (imageUri == null)
			{
				if (!imageType.HasValue || imageType.Value == Constants.ImageType.Product)
				{
					imageUri = GetImageUriFromApplicationResources("DefaultProductImage.png");
				}
				else if (imageType.Value == Constants.ImageType.Artwork)
				{
					imageUri = GetImageUriFromApplicationResources("DefaultArtworkImage.png");
				}
			}

			return imageUri;
		}

		string CreateImageFileName(int imageId, Constants.ImageGroup group)
		{
			// Invariant culture keeps the id's digits unlocalized, e.g. id 42 gives "<prefix>_42".
			return string.Format("{0}_{1}", DataHelpers.ToImagePrefix(group), imageId.ToString(CultureInfo.InvariantCulture));
		}

		Uri Set(Stream stream, string toolName, DateTime? lastModifiedUtc)
		{
			String pathFile = CommonUtil.GetCachePath();
			string path = pathFile + "\\" + toolName + ".png";
			Uri imageUri = new Uri(path);
			try
			{
				lock (_fileAccessMutex)
				{
					// `FileMode.Create` overwrites an existing cache file of the same name.
					using (FileStream fStrem = new FileStream(path, FileMode.Create))
					{
						stream.CopyTo(fStrem);
					}

					if (lastModifiedUtc.HasValue)
					{
						// Setting the write time to the server's timestamp lets `FindLocally`
						// report that value on later lookups.
						File.SetLastWriteTimeUtc(path, lastModifiedUtc.Value);
					}
					if (!_imageCacheUri.ContainsKey(toolName))
					{
						_imageCacheUri[toolName] = imageUri;
					}
					else
					{
						_imageCacheUri.TryAdd(toolName, imageUri);
					}
				}
			}
			catch (Exception e)
			{
				// Failures are only logged; the URI is still returned even if the file was not
				// written.
				Logger.WriteException(e, Logger.DebugEnum.Images);
			}

			return imageUri;
		}
	}
}
