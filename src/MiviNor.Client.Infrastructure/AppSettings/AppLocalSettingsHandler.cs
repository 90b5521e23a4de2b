/*
 * Wraps AppLocalSettings.Default with helpers: folder getters that fill an empty setting with the
 * Documents or Pictures folder, a most-recent-first brand list, and a per-user analytics session
 * GUID kept as JSON. Only AddRecentBrandToUserSettings and SetExportJobFilePath save at once. The
 * other setters, the defaults filled in by getters, and new session tokens stay in memory until a
 * later Save, such as the one in the finalizer of the shared instance.
 */
namespace MiviNor.Client.Infrastructure.AppSettings
{
    using System;
    using System.Collections.Generic;

    using MiviNor.Common.Core;
    using Newtonsoft.Json;

    public class AppLocalSettingsHandler
    {
        public static AppLocalSettingsHandler Default => defaultInstance;

        #region Private Fields

        private static AppLocalSettingsHandler defaultInstance = new AppLocalSettingsHandler();

        #endregion Private Fields

        #region Destructors

        /// <summary>
        /// Saves the shared settings when the garbage collector finalizes this object, which covers
        /// values changed without an explicit Save.
        /// </summary>
        ~AppLocalSettingsHandler()
        {
            AppLocalSettings.Default.Save();
        }

        #endregion Destructors

        #region Public Methods

        /// <summary>
        /// Moves the brand to the front: the split list loses its first matching entry, gets the
        /// brand at index 0, and is joined again. So a stored list [A, B, C] with B added becomes
        /// [B, A, C]. The list has no length limit.
        /// </summary>
        public void AddRecentBrandToUserSettings(string brand)
        {
            string userSettings = AppLocalSettings.Default.RecentSelectedBrands;

            // An empty or missing list simply becomes the single brand.
            if (userSettings.IsNullOrEmpty())
            {
                userSettings = brand;
            }
            else
            {
                List<string> brands = userSettings.SplitCsv();
                brands.Remove(brand);
                brands.Insert(0, brand);
                userSettings = brands.ToCsv();
            }

            AppLocalSettings.Default.RecentSelectedBrands = userSettings;
            AppLocalSettings.Default.Save();
        }

        public List<string> GetRecentBrandUserSettings()
        {
            // An empty setting gives an empty list rather than the result of splitting an empty
            // string.
            if (AppLocalSettings.Default.RecentSelectedBrands.IsNullOrEmpty())
            {
                return new List<string>();
            }

            return AppLocalSettings.Default.RecentSelectedBrands.SplitCsv();
        }

        public string GetExportJobFilePath()
        {
            // The default folder is written back into the setting but not saved here.
            if (AppLocalSettings.Default.ExportJobDefaultFilePath.IsNullOrEmpty())
            {
                AppLocalSettings.Default.ExportJobDefaultFilePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }

            return AppLocalSettings.Default.ExportJobDefaultFilePath;
        }

        public void SetExportJobFilePath(string path)
        {
            AppLocalSettings.Default.ExportJobDefaultFilePath = path;
            AppLocalSettings.Default.Save();
        }

        public string GetExportAssemblyFilePath()
        {
            if (AppLocalSettings.Default.ExportAssemblyDefaultFilePath.IsNullOrEmpty())
            {
                AppLocalSettings.Default.ExportAssemblyDefaultFilePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }

            return AppLocalSettings.Default.ExportAssemblyDefaultFilePath;
        }
        public void SetExportAssemblyFilePath(string path)
        {
            AppLocalSettings.Default.ExportAssemblyDefaultFilePath = path;
        }

        public string GetDownloadModelFilePath()
        {
            if (AppLocalSettings.Default.DownloadModelDefaultFilePath.IsNullOrEmpty())
            {
                AppLocalSettings.Default.DownloadModelDefaultFilePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }

            return AppLocalSettings.Default.DownloadModelDefaultFilePath;
        }

        public void SetDownloadModelFilePath(string path)
        {
            AppLocalSettings.Default.DownloadModelDefaultFilePath = path;
        }

        public string GetLoadImageFilePath()
        {
            if (AppLocalSettings.Default.LoadImageDefaultFilePath.IsNullOrEmpty())
            {
                AppLocalSettings.Default.LoadImageDefaultFilePath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }

            return AppLocalSettings.Default.LoadImageDefaultFilePath;
        }

        public void SetLoadImageFilePath(string path)
        {
            AppLocalSettings.Default.LoadImageDefaultFilePath = path;
        }

        /// <summary>
        /// Returns the same GUID for a user ID on every call, creating one and storing it in the
        /// JSON setting the first time that ID is seen. Any failure, such as malformed JSON, JSON
        /// holding null, or a null userId, is caught and gives null.
        /// </summary>
        public string GetAnalyticsSessionToken(string userId)
        {
            string sessionToken = null;
            try
            {
                Dictionary<string, string> dictionary;
                if (AppLocalSettings.Default.AnalyticsSessionTokens.IsNullOrEmpty())
                {
                    AppLocalSettings.Default.AnalyticsSessionTokens = string.Empty;
                    dictionary = new Dictionary<string, string>();
                }
                else
                {
                    dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(AppLocalSettings.Default.AnalyticsSessionTokens);
                }

                if (!dictionary.ContainsKey(userId))
                {
                    // Guid.ToString() gives the 36-character hyphenated form of five hex groups.
                    dictionary.Add(userId, Guid.NewGuid().ToString());
                    AppLocalSettings.Default.AnalyticsSessionTokens = JsonConvert.SerializeObject(dictionary);
                }

                sessionToken = dictionary[userId];
            }
            catch
            {
                // Ignore any settings setting errors and default to returning no session token (and thus no user ID being set).
            }

            return sessionToken;
        }

        #endregion Public Methods
    }
}
