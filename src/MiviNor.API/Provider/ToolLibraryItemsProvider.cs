namespace MiviNor.API.Provider
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using MiviNor.Client.ServicesInterface.Remote;
    using MiviNor.Client.ServicesInterface.Settings;
    using MiviNor.Common.Core;
    using MiviNor.DataContractsInterface.ToolLibrary;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Interface.ApiManagers;

    /// <summary>
    /// Concrete implementation of class to provide Tool Library Items for the current user
    /// and desired brands and object ids
    /// </summary>
    public class ToolLibraryItemsProvider : DataProviderBase, IToolLibraryItemsProvider
    {
        /// <summary>
        /// object to hold the cached tool library items information
        /// </summary>
        private IToolLibraryItemsInfo _cachedToolLibraryItemsInfo;

        /// <summary>
        /// The last fetched time
        /// </summary>
        private DateTime? _lastFetchedTime;

        /// <summary>
        /// instance of the tool library service client
        /// </summary>
        private readonly IToolLibraryServiceClient _toolLibraryServiceClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolLibraryItemsProvider" /> class.
        /// </summary>
        /// <param name="toolLibraryServiceClient">The tool library service client.</param>
        /// <param name="applicationSettings">The application settings.</param>
        public ToolLibraryItemsProvider(IToolLibraryServiceClient toolLibraryServiceClient, IApplicationSettings applicationSettings)
            : base(applicationSettings)
        {
            // The cache and the last fetched time start empty, so the first fetch passes a null
            // time and the service decides what a refresh means.
            _toolLibraryServiceClient = toolLibraryServiceClient;
        }

        /// <summary>
        /// Gets the tool library items for current user.
        /// </summary>
        /// <returns>returns the tool library items for current user</returns>
        public Dictionary<Brand, List<long>> GetToolLibraryItemsForCurrentUser()
        {
            var brandToObjectIds = new Dictionary<Brand, List<long>>();

            try
            {
                // The last fetched time is sent so the service can report whether anything
                // changed; a result that is not refreshed leaves the previous cache in place.
                var toolLibraryInfo = _toolLibraryServiceClient.GetToolLibraryItemsForCurrentUser(AppSettings, null, false, _lastFetchedTime, null);

                // The timestamp is taken after the call returns, so a change made on the server
                // while the call is running may fall before the next time sent.
                _lastFetchedTime = DateTime.UtcNow;

                // Only a refreshed result replaces the cache; otherwise the earlier cached items
                // are served again.
                if (toolLibraryInfo.IsRefreshed)
                {
                    _cachedToolLibraryItemsInfo = toolLibraryInfo;
                }

                // With no cache yet, or an empty mapping, the caller gets a new empty dictionary
                // rather than null.
                if (_cachedToolLibraryItemsInfo != null)
                {
                    if (_cachedToolLibraryItemsInfo.BrandToObjectIds.AnyOpt())
                    {
                        // The cached dictionary itself is returned, not a copy, so callers that
                        // modify it also modify the cache.
                        brandToObjectIds = _cachedToolLibraryItemsInfo.BrandToObjectIds;
                    }
                }
            }
            catch (Exception)
            {
                // Failures are ignored and an empty result is returned.
            }

            return brandToObjectIds;
        }

        /// <summary>
        /// Gets the tool library items for current user.
        /// </summary>
        /// <param name="brandToObjectIds">The brand TO object ids.</param>
        /// <returns>returns the tool library items for current user</returns>
        public Dictionary<Brand, List<long>> GetToolLibraryItemsForCurrentUser(Dictionary<Brand, List<long>> brandToObjectIds)
        {
            var brandToRequestedObjectIds = new Dictionary<Brand, List<long>>();

            try
            {
                // The inner call already swallows failures and returns an empty mapping, so this
                // catch only covers errors in the intersection step.
                brandToRequestedObjectIds = GetBrandToObjectIds(GetToolLibraryItemsForCurrentUser(), brandToObjectIds);
            }
            catch (Exception)
            {
                // Failures are ignored and an empty result is returned.
            }

            return brandToRequestedObjectIds;
        }

        /// <summary>
        /// loads tool library items for current user
        /// </summary>
        public void LoadToolLibraryItemsForCurrentUser()
        {
            // This is fire and forget; nothing waits for the task, so reads made before it
            // completes see the previous cache.
            Task.Factory.StartNew(() =>
            {
                // Passing a null time asks for the full list, and the result replaces the cache
                // whether or not it is flagged as refreshed.
                _cachedToolLibraryItemsInfo = _toolLibraryServiceClient.GetToolLibraryItemsForCurrentUser(AppSettings, null, false, null, null);
                _lastFetchedTime = DateTime.UtcNow;
            }).ContinueWith(t =>
                {
                    if (t.Exception != null)
                    {
                        // Marking every exception handled keeps the failed task from going
                        // unobserved, and clearing the time makes the next fetch a full one.
                        t.Exception.Handle(_ => true);
                        _lastFetchedTime = null;
                    }
                },
                TaskContinuationOptions.None);
        }

        /// <summary>
        /// Obtains the intersection between the tool library items available in tool only service
        /// and the brands to object ids in the received request object.
        /// </summary>
        /// <param name="sourceBrandToObjectIds">The source brand to object ids.</param>
        /// <param name="desiredBrandToObjectIds">The desired brand to object ids.</param>
        /// <returns>returns the desired brand to object ids</returns>
        private Dictionary<Brand, List<long>> GetBrandToObjectIds(Dictionary<Brand, List<long>> sourceBrandToObjectIds, Dictionary<Brand, List<long>> desiredBrandToObjectIds)
        {
            var brandToRequestedObjectIds = new Dictionary<Brand, List<long>>();

            // A null or empty request yields an empty mapping.
            if (desiredBrandToObjectIds.AnyOpt())
            {
                // Get the tool id information for the tools that are requested
                desiredBrandToObjectIds.ToList().ForEach(kv =>
                    {
                        var brand = kv.Key;
                        var requestedObjectIds = kv.Value;

                        // A brand that is missing from the source leaves availableObjectIds null,
                        // and that brand is skipped.
                        sourceBrandToObjectIds.TryGetValue(brand, out var availableObjectIds);

                        if (availableObjectIds == null || !availableObjectIds.Any())
                        {
                            return;
                        }

                        // Intersect removes duplicates and keeps the requested order; for example,
                        // requested [5, 3, 5, 9] against available [3, 5] gives [5, 3].
                        var selectedObjectIds = requestedObjectIds.Intersect(availableObjectIds).ToList();

                        // Ignore empty collections
                        if (!selectedObjectIds.Any())
                        {
                            return;
                        }

                        // Each brand appears once in the desired dictionary, so Add cannot hit a
                        // duplicate key here.
                        brandToRequestedObjectIds.Add(brand, selectedObjectIds);
                    });
            }

            return brandToRequestedObjectIds;
        }
    }
}
