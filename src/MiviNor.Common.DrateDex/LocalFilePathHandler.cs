/*
 * Holds the base directories the application uses and hands out cache and application paths,
 * creating them on request under a lock. CleaningUpOldPaths returns the same instance after
 * scheduling a one-off removal of a fixed list of older folders under MachineBaseDirectory, which
 * runs two minutes later on the thread pool.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using MiviNor.Interface;

namespace MiviNor.Common.DrateDex
{
    public class LocalFilePathHandler : ILocalFilePathHandler
    {
        private string[] _oldPaths;
        private Task _cleanupTask;

        public string UserBaseDirectory { get; private set; }
        public string MachineBaseDirectory { get; private set; }
        public string ApplicationBaseDirectory { get; private set; }
        public string CurrentDirectory { get; private set; }

        private readonly object _createCachePathLock = new object();

        /// <summary>
        /// Only stores the paths; nothing is created or checked here.
        /// </summary>
        public LocalFilePathHandler(string userBaseDirectory, string machineBaseDirectory, string currentDirectory,
            string applicationBaseDirectory = "RentaFen")
        {
            UserBaseDirectory = userBaseDirectory;
            MachineBaseDirectory = machineBaseDirectory;
            CurrentDirectory = currentDirectory;
            ApplicationBaseDirectory = applicationBaseDirectory;
        }

        /// <summary>
        ///     Cleans up old user application paths that may exist due to changes in directory structure across versions
        /// </summary>
        public LocalFilePathHandler CleaningUpOldPaths(CancellationTokenSource cts = null)
		{
            _oldPaths = new[]
            {
                Path.Combine(MachineBaseDirectory, "3.0.1.1"),
                Path.Combine(MachineBaseDirectory, "3.1.1.1"),
                Path.Combine(MachineBaseDirectory, "3.2.1.1"),
                Path.Combine(MachineBaseDirectory, "3.3.1.1"),
                Path.Combine(MachineBaseDirectory, "3.4.1.1"),
            };

            // 120 * 1000 ms is two minutes; the cleanup continuation starts only after this delay.
            _cleanupTask = Task.Delay(120 * 1000);

            // With a token, cancelling it before the delay ends keeps the cleanup from running;
            // the field then holds the continuation task.
            _cleanupTask = cts == null
                ? _cleanupTask.ContinueWith(CleanupOldPaths)
                : _cleanupTask.ContinueWith(CleanupOldPaths, cts.Token);

            return this;
        }

        private void CleanupOldPaths(Task t)
        {
            foreach (var path in _oldPaths)
                try
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    else if (Directory.Exists(path))
                    {
                        // Directory.Delete without recursion throws on a non-empty folder and the
                        // catch below skips it, so only empty folders are removed.
                        Directory.Delete(path);
                    }
                }
                catch (Exception)
                {
                    // Do nothing
                }
        }

        public string GetUserCachePath(bool isCreatePathIfDoesNotExist)
        {
            // A fixed subfolder of MachineBaseDirectory; it is created only when asked.
            var userCachePath = Path.Combine(MachineBaseDirectory, "3.5.1.1");
            if (isCreatePathIfDoesNotExist)
                lock (_createCachePathLock)
                {
                    if (!Directory.Exists(userCachePath))
                        Directory.CreateDirectory(userCachePath);
                }

            return userCachePath;
        }

        public string GetUserApplicationPath(bool isCreatePathIfDoesNotExist)
        {
            var appPath = CurrentDirectory;
            // A null CurrentDirectory is returned as is, since there is nothing to create.
            if (!isCreatePathIfDoesNotExist || appPath == null)
                return appPath;

            // Shares the cache lock, so path creation in this instance runs one at a time.
            lock (_createCachePathLock)
            {
                if (!Directory.Exists(appPath))
                    Directory.CreateDirectory(appPath);
            }

            return appPath;
        }
    }
}
