/*
 * Keeps string key/value settings in a file, named by the subclass, under the user base directory.
 * The constructor reads the whole dictionary once with DataContractSerializer, or starts empty
 * when the file is missing. Each SetString then rewrites the whole file from memory.
 */
namespace MiviNor.Client.Infrastructure.AppSettings
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization;

    using MiviNor.Common.Core;
    using MiviNor.Interface;

    using Newtonsoft.Json;

    public abstract class AppSettingsConfiguration
    {
        #region Fields

        private readonly Dictionary<string, string> _valueHolder;

        /// <summary>
        /// Resolved on first use through ApplicationObjectsProvider. The constructor already uses
        /// it through ConfigPath, so the provider must supply ILocalFilePathHandler before any
        /// subclass is built.
        /// </summary>
        private readonly Lazy<string> _basePath = new Lazy<string>(() =>
        {
            string basePath = ApplicationObjectsProvider.Instance.Get<ILocalFilePathHandler>().UserBaseDirectory;

            return basePath;
        });

        #endregion Fields

        #region Constructors

        protected AppSettingsConfiguration(string configFileName)
        {
            this.ConfigFile = configFileName;

            if (!File.Exists(this.ConfigPath))
            {
                _valueHolder = new Dictionary<string, string>();
                return;
            }

            var serializer = new DataContractSerializer(typeof(Dictionary<string, string>));

            using (var fs = File.OpenRead(this.ConfigPath))
            {
                _valueHolder = (Dictionary<string, string>)serializer.ReadObject(fs);
            }
        }

        #endregion Constructors

        #region Public Methods and Operators

        /// <summary>
        /// A missing key and a stored empty string both give string.Empty.
        /// </summary>
        public string GetString(string key)
        {
            if (!this._valueHolder.ContainsKey(key))
            {
                return string.Empty;
            }

            return this._valueHolder[key];
        }

        public void SetString(string key, string value)
        {
            // Adds or overwrites the key; Save then truncates and rewrites the file through
            // FileMode.Create.
            this._valueHolder[key] = value;
            this.Save();
        }

        #endregion Public Methods and Operators

        #region Properties

        /// <summary>
        /// Recomputed on each access, so changing ConfigFile after construction makes Save write to
        /// the new file while the values still come from the old one.
        /// </summary>
        public string ConfigPath => Path.Combine(this._basePath.Value, this.ConfigFile);
        public string ConfigFile { get; set; }

        protected readonly object _lock = new object();

        #endregion Properties

        #region Methods

        private void Save()
        {
            var serializer = new DataContractSerializer(typeof(Dictionary<string, string>));
            using (var fs = File.Open(this.ConfigPath, FileMode.Create, FileAccess.Write))
            {
                serializer.WriteObject(fs, this._valueHolder);
            }
        }

        #endregion Methods
    }
}
