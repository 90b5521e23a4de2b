/*
 * Exposes six string settings and shares one instance through Default. Each setting is stored
 * under a key equal to its property name through the indexer inherited from
 * ApplicationSettingsBaseMobile. Saving is left to callers such as AppLocalSettingsHandler.
 */
using System.Configuration;

namespace MiviNor.Client.Infrastructure.AppSettings
{
    internal sealed class AppLocalSettings : ApplicationSettingsBaseMobile
    {
        #region Public Properties

        /// <summary>
        /// Returns the static instance created when the type is first used, so every caller reads
        /// and writes the same values.
        /// </summary>
        public static AppLocalSettings Default => defaultInstance;

        public string ExportJobDefaultFilePath
        {
            get
            {
                // The (string) cast throws InvalidCastException if the stored value is not a
                // string; a null value passes through as null.
                return (string)this["ExportJobDefaultFilePath"];
            }

            set
            {
                this["ExportJobDefaultFilePath"] = value;
            }
        }

        public string LoadImageDefaultFilePath
        {
            get
            {
                return (string)this["LoadImageDefaultFilePath"];
            }

            set
            {
                this["LoadImageDefaultFilePath"] = value;
            }
        }

        /// <summary>
        /// Holds the recent-brand list that AppLocalSettingsHandler writes through ToCsv, most
        /// recent first.
        /// </summary>
        public string RecentSelectedBrands
        {
            get
            {
                return (string)this["RecentSelectedBrands"];
            }

            set
            {
                this["RecentSelectedBrands"] = value;
            }
        }

        /// <summary>
        /// Holds a JSON object mapping user IDs to session GUID strings, read and written by
        /// AppLocalSettingsHandler.
        /// </summary>
        public string AnalyticsSessionTokens
        {
            get
            {
                return (string)this["AnalyticsSessionTokens"];
            }

            set
            {
                this["AnalyticsSessionTokens"] = value;
            }
        }

        public string ExportAssemblyDefaultFilePath
        {
            get
            {
                return (string)this["ExportAssemblyDefaultFilePath"];
            }

            set
            {
                this["ExportAssemblyDefaultFilePath"] = value;
            }
        }

        public string DownloadModelDefaultFilePath
        {
            get
            {
                return (string)this["DownloadModelDefaultFilePath"];
            }

            set
            {
                this["DownloadModelDefaultFilePath"] = value;
            }
        }

        #endregion Public Properties
        #region Private Fields

        private static AppLocalSettings defaultInstance = new AppLocalSettings();
        #endregion Private Fields
    }
}
