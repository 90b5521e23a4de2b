/*
 * Holds base directories and builds per-user paths made of the user base directory, a MiviNor
 * folder and the application folder. The caller can have these paths created on request.
 */
using System.IO;
using MiviNor.Interface;

namespace MiviNor.Common
{
	public class LocalFilePathHandler : ILocalFilePathHandler
	{
		public string UserBaseDirectory { get; private set; }
		public string MachineBaseDirectory { get; private set; }
		public string ApplicationBaseDirectory { get; private set; }
		public string CurrentDirectory { get; private set; }

		private readonly object _createCachePathLock = new object();

		public LocalFilePathHandler(string userBaseDirectory, string machineBaseDirectory, string currentDirectory, string applicationBaseDirectory = "RentaFen")
		{
			UserBaseDirectory = userBaseDirectory;
			MachineBaseDirectory = machineBaseDirectory;
			CurrentDirectory = currentDirectory;
			ApplicationBaseDirectory = applicationBaseDirectory;
		}

		public string GetUserCachePath(bool isCreatePathIfDoesNotExist)
		{
			// The cache path ends in a fixed version segment, so changing that segment points the
			// cache at a fresh, empty folder.
			string cachePath = Path.Combine(UserBaseDirectory, "MiviNor", ApplicationBaseDirectory, "Cache", "2.4.1.1");
			if (isCreatePathIfDoesNotExist)
			{
				// The lock stops concurrent callers from interleaving the existence check and the
				// creation. Both methods share this lock.
				lock (_createCachePathLock)
				{
					if (!Directory.Exists(cachePath))
					{
						Directory.CreateDirectory(cachePath);
					}
				}
			}
			return cachePath;
		}

		public string GetUserApplicationPath(bool isCreatePathIfDoesNotExist)
		{
			var appPath = Path.Combine(UserBaseDirectory, "MiviNor", ApplicationBaseDirectory);
			if (isCreatePathIfDoesNotExist && appPath != null)
			{
				lock (_createCachePathLock)
				{
					if (!Directory.Exists(appPath))
					{
						Directory.CreateDirectory(appPath);
					}
				}
			}

			return appPath;
		}
	}
}
