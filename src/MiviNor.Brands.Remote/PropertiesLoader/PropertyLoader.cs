/*
 * Loads all typed properties for a brand into a new PropertyCache and keeps a local XML cache file
 * of them. The cache file's timestamp is sent only when the file exists and was written after
 * TypedProperty.LastFileSerializationFormatChangeUtc, so an older-format file counts as absent.
 * Properties returned by the client are saved to the file. A null result means the file is read
 * instead, and if that read fails, a second fetch without a timestamp is made and its result is
 * saved too. Outer failures are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MiviNor.Common.Core.Serialization;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Client.Services.Utility;

using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using System.IO;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;

namespace MiviNor.Brands.Remote.PropertiesLoader
{
    public class PropertyLoader
    {
        public PropertyCache LoadProperties(Brand brand, IDataServiceClient client, string propertyCacheFilePath,
            IApplicationSettings applicationSettings)
        {
            try
            {
                { // Refresh from remote server
                    var properties = (IList<ITypedProperty>)null;
                    var propCacheLastWriteTime = (DateTime?)null;
                    // For example, a file written before the format-change time leaves
                    // propCacheLastWriteTime null, just as a missing file does.
                    if (CheckValidityOfPropertyCache(propertyCacheFilePath, TypedProperty.LastFileSerializationFormatChangeUtc))
                    {
                        propCacheLastWriteTime = File.GetLastWriteTimeUtc(propertyCacheFilePath);
                    }
                    var lastRevisionTimeUtc = (DateTime?)null;
                    properties = client.GetAllProperties(applicationSettings, out lastRevisionTimeUtc, brand,
                        propCacheLastWriteTime);
                    // A null result from the client is treated as meaning the cached file is still
                    // current.
                    var isUpdated = properties != null;
                    if (!isUpdated) // No new updates
                    {
                        try
                        {
                            // Load from saved file
                            var rlist = DeserializeUtil.DeserializeDataContract <List < TypedProperty > >(
                                    propertyCacheFilePath);
                            // Cast is important for compiler to select the right overload
                            properties = rlist
                                .Select(p => p).Cast<ITypedProperty>().ToList();
                        }
                        catch (Exception x)
                        {
                            // We were not able to deserialize the property cache file for any reason. This may happen when a) there is a schema change or
                            // b) the file is corrupt. Invoke the service again

                            Logger.Current.Log(LogMessageType.Exception, 3, "LoadPropertyCache", null, null, null, null, null, x, true, false);

                            // This fetch passes no cache timestamp and refreshes
                            // lastRevisionTimeUtc, which is then used when saving the file below.
                            properties = client.GetAllProperties(applicationSettings, out lastRevisionTimeUtc, brand);
                            isUpdated = true;
                        }
                        
                    }
                    if (isUpdated)
                    {
                        // Cast throws InvalidCastException if any returned property is not a
                        // TypedProperty, and that exception reaches the outer catch.
                        var serialized = properties
                            .Cast<TypedProperty>()
                            .Select(p => p)
                            .ToList();
                        // Save to file
                        SerializeUtil.SerializeToXmlFileUsingDataContract<List < TypedProperty > >(serialized,
                        propertyCacheFilePath, lastRevisionTimeUtc);
                    }
                    // A new cache is built on each call, and its maps are filled from the list
                    // whether it was fetched or loaded from the file.
                    var propertyCache = new PropertyCache(null);
                    propertyCache.RebuildMaps(properties);
                    return propertyCache;
                }
            }
            catch (Exception x)
            {
                Logger.Current.Log(LogMessageType.Exception, 3, "LoadPropertyCache", null, null, null, null, null, x, true, false);
                throw;
            }
        }

        /// <summary>
        /// The comparison is strictly greater-than, so a file written exactly at the format-change
        /// time is treated as invalid.
        /// </summary>
        private bool CheckValidityOfPropertyCache(string propertyCacheFilePath, DateTime lastFileSerializationFormatChangeUtc)
        {
            return File.Exists(propertyCacheFilePath) &&
                File.GetLastWriteTimeUtc(propertyCacheFilePath) > lastFileSerializationFormatChangeUtc;
        }
    }
}
