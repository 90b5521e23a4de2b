/*
 * Defines a client that exposes a rule-engine client, a second client, a feature tree and
 * application settings. It also offers item and image lookups, a version query, two logging
 * overloads and a rule-data dump.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Services.Proxy
{
    public interface IRuleBuilderClient
    {
        IRuleEngineServiceClient RuleEngineServiceClient { get; }

        IMiviNorClient MiviNorClient { get; }

        ClientFeatureTree ClientFeatureTree { get; }

        IApplicationSettings ApplicationSettings { get; }

        /// <summary>
        /// Takes the feature tree's cache file path and a feature type; forceReload defaults to
        /// false.
        /// </summary>
        void Initialize(string treeCacheFilePath, FeatureType featureType, bool forceReload = false);

        void DumpRuleData();

        void Log(string context, Exception ex);

        void Log(string context, string message);

        List<ItemBase> FindItems(ItemBase item);

        string FindImageId(ItemBase item, ImageType imageType);

        IVersionInformation GetWebServiceVersion();

        /// <summary>
        /// applicationSettings defaults to null and brand to Brand.NotSelected; this returns image
        /// data as a MemoryStream, whereas FindImageId returns only an id.
        /// </summary>
        MemoryStream FindImage(ItemBase item, ImageType imageType, IApplicationSettings applicationSettings = null,
            Brand brand = Brand.NotSelected);
    }
}
