/*
 * Loads the main-classification-area machining feature tree for a brand and keeps a local XML
 * cache file of it. When the cache file exists, its last write time is passed to the remote
 * client. A non-null tree from the client is written back to the file with the revision time the
 * client returned. A null result means the tree is read from the cached file instead. Any
 * exception is logged and rethrown.
 */
using System;

using MiviNor.Common.Core.Serialization;
using MiviNor.DataContracts.MachiningFeature;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Client.Services.Utility;

using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using System.IO;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;

namespace MiviNor.Brands.Remote.FeatureTree
{
    public class FeatureTreeLoader
    {
        public IMachiningFeatureNode LoadFeatureTree(Brand brand, IRuleEngineServiceClient client, string featureTreeCacheFilePath,
            IApplicationSettings applicationSettings)
        {
            try
            {
                // Refresh from remote server
                IMachiningFeatureNode featureTreeRoot = null;
                // Stays null when no cache file exists, so the client receives no cached timestamp
                // to compare against.
                var featureTreeLastWriteTime = (DateTime?)null; 
                if (CheckValidityOfFeatureTreeCache(featureTreeCacheFilePath))
                {
                    featureTreeLastWriteTime = File.GetLastWriteTimeUtc(featureTreeCacheFilePath);
                }
                var lastRevisionTimeUtc = (DateTime?)null;
                featureTreeRoot = client.GetFeatureTreeByFeatureType(applicationSettings, out lastRevisionTimeUtc, FeatureType.MainClassificationArea, brand, featureTreeLastWriteTime);
                // The revision time from the client, not the current time, is handed to the
                // serializer along with the file path.
                if (featureTreeRoot != null) // There is a newly updated version of tree
                {
                    // Save to file
                    SerializeUtil.SerializeToXmlFileUsingDataContract<MachiningFeatureNode>(featureTreeRoot as MachiningFeatureNode,
                        featureTreeCacheFilePath, lastRevisionTimeUtc);
                }
                else
                {
                    // A null from the client is taken to mean the cached copy is current, so this
                    // relies on the file found by the earlier check still being there.
                    featureTreeRoot = DeserializeUtil.DeserializeDataContract<MachiningFeatureNode>(featureTreeCacheFilePath); // Load from saved file  
                }
                return featureTreeRoot;
            }
            catch (Exception x)
            {
                Logger.Current.Log(LogMessageType.Exception, 3, "LoadFeatureTreeCache", null, null, null, null, null, x, true, false);
                throw;
            }
        }

        /// <summary>
        /// Only existence is checked here, unlike the property loader, which also compares the file
        /// time with a format-change time.
        /// </summary>
        private bool CheckValidityOfFeatureTreeCache(string featureTreeCacheFilePath)
        {
            return File.Exists(featureTreeCacheFilePath);
        }
        
    }
}
