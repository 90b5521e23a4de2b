/*
 * Picks which tool-items provider class to build for a brand, using the application's current
 * brand when the caller passes Brand.None. Every variant is built from the same three
 * dependencies: the tool selection client, that client's tool product service client, and the
 * settings.
 */
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Enumerations.Enum;

namespace MiviNor.API.Provider.ToolItemsProvider
{
    public class ToolItemsProviderFactory
    {
        private readonly IToolSelectionClient _toolSelectionClient;
        private readonly IApplicationSettings _applicationSettings;

        public ToolItemsProviderFactory(IToolSelectionClient toolSelectionClient, IApplicationSettings applicationSettings)
        {
            _toolSelectionClient = toolSelectionClient;
            _applicationSettings = applicationSettings;
        }


        /// <summary>
        /// Each variant returned here must be assignable to ToolItemsProvider, so callers can use
        /// the result without knowing which brand variant they received.
        /// </summary>
        public ToolItemsProvider GetToolItemsProvider(Brand brand = Brand.None)
        {
            // If the current brand in the settings is also None, the switch falls through to the
            // default provider.
            if (brand.Equals(Brand.None))
            {
                brand = _applicationSettings.CurrentBrand; // just in case no brand is set we take the application
                // current brand
            }

            switch (brand)
            {
                // These four brands share one variant, so brand ZALVERO and brand TALRODEX both
                // get a ToolItemsProviderRenbeRio.
                case Brand.TALRODEX:
                case Brand.MVPSACPART:
                case Brand.DalnoVio:
                case Brand.ZALVERO:
                    return new ToolItemsProviderRenbeRio(_toolSelectionClient, _toolSelectionClient.MiviNorClient.ToolProductServiceClient, _applicationSettings);

                case Brand.ALLIED:
                    return new ToolItemsProviderAllied(_toolSelectionClient, _toolSelectionClient.MiviNorClient.ToolProductServiceClient, _applicationSettings);

                // Any brand not listed above, including an unresolved None, gets the base
                // ToolItemsProvider.
                default:
                    return new ToolItemsProvider(_toolSelectionClient, _toolSelectionClient.MiviNorClient.ToolProductServiceClient, _applicationSettings);
            }
        }
    }
}
