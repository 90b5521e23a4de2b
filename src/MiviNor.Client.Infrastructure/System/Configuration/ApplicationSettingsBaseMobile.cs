/*
 * Persists settings as a string-keyed dictionary, written with DataContractSerializer to a file in
 * the user base directory. The constructor loads that file if it exists and otherwise starts
 * empty. The indexer reads and writes only the in-memory dictionary, and only Save writes it back,
 * replacing the whole file.
 */
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace System.Configuration
{
    public class ApplicationSettingsBaseMobile
    {
        private DataContractSerializer _serializer;

        private Dictionary<string, object> _valueHolder;

        /// <summary>
        /// Created once per instance; the constructor's first ConfigPath check triggers the lookup,
        /// so the provider must supply the handler by then.
        /// </summary>
        private readonly Lazy<string> _basePath = new Lazy<string>(() => {
            return (MiviNor.Common.Core.ApplicationObjectsProvider.Instance.Get<ILocalFilePathHandler>()).UserBaseDirectory;
        });

        public ApplicationSettingsBaseMobile()
        {
            // Type.ToString gives the full type name, so each derived settings class gets its own
            // file. For example, Foo.BarSettings uses "Foo.BarSettingsSettings.txt".
            ConfigFile = GetType()?.ToString() + "Settings.txt";
            _serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

            try
            {
                if (File.Exists(ConfigPath))
                {
                    using (FileStream fs = File.OpenRead(ConfigPath))
                    {
                        _valueHolder = (Dictionary<string, object>) _serializer.ReadObject(fs);
                        // Returning here keeps the loaded dictionary and skips the empty fallback
                        // below.
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // A read or deserialize error is only printed, and the settings start empty; the
                // next Save overwrites the file.
                Console.WriteLine("ApplicationSettingsBaseMobile: Error reading Settings! " + ex.ToString());
            }

            _valueHolder = new Dictionary<string, object>();
        }

        protected object this[string key]
        {
            get
            {
                if (!_valueHolder.ContainsKey(key))
                {
                    // A missing key gives null, except this one, which defaults to false.
                    if (key == "IsAutoUpdateEnabled")
                        return false;

                    return null;
                }

                return _valueHolder[key];
            }
            // Adds or replaces the value in memory; nothing is persisted until Save.
            set { _valueHolder[key] = value; }
        }

        public void Upgrade()
        {
        }

        public string ConfigFile { get; set; }

        public string ConfigPath => System.IO.Path.Combine(_basePath.Value, ConfigFile);

        public void Save()
        {
            // FileMode.Create truncates an existing file, so the saved dictionary replaces all
            // earlier content.
            using (var stream = File.Open(ConfigPath, FileMode.Create, FileAccess.Write))
            {
                _serializer.WriteObject(stream, _valueHolder);
            }
        }
    }
}
