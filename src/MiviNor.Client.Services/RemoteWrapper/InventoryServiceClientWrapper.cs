/*
 * Adapts the inherited inventory service client to IInventoryServiceClientWrapper. Most members
 * are passed on to an inherited member, either through an explicit base call with matching
 * arguments or by adding a trailing null so a different overload is chosen. The two Matrix methods
 * skip the inherited client and call a MatrixAgent created along with the wrapper.
 * GetLocalAvailability is the only method here that reshapes its input: it packs its arguments
 * into a LocalAvailabilityRequest before sending it on.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiviNor.Client.Services.MatrixInventorySystem;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContracts;
using MiviNor.DataContracts.InventoryServices;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Services.RemoteWrapper
{
    public class InventoryServiceClientWrapper : Remote.InventoryServiceClient, IInventoryServiceClientWrapper
    {
        /// <summary>
        /// One agent exists per wrapper instance, created in the constructor. It is used only by
        /// ValidateMatrixPath and GetMatrixLocalAvailability.
        /// </summary>
        private readonly MatrixAgent _matrixAgent;

        public InventoryServiceClientWrapper(IMiviNorClient miviNorClient) : base(miviNorClient)
        {
            _matrixAgent = new MatrixAgent();
        }

        /// <summary>
        /// Merges the per-brand object ids into a single request. brandToObjectIds and
        /// applicationSettings are dereferenced without null checks, so passing null for either
        /// throws.
        /// </summary>
        public IList<IItemLocalAvailability> GetLocalAvailability(
            IInventorySystemInfo inventorySystemInfo,
            Dictionary<Brand, List<long>> brandToObjectIds,
            List<IToolProductInfo> productInfos,
            IApplicationSettings applicationSettings)
        {
            // Example: {A: [1, 2], B: [3]} gives brands [A, B], which go into the query context,
            // while the ids are flattened below.
            var brands = brandToObjectIds.Keys.ToList();

            var request = new LocalAvailabilityRequest
            {
                InventorySystemInfo = inventorySystemInfo as InventorySystemInfo,
                ProductInfos = productInfos?.Cast<ToolProductInfo>().ToList(),
                ObjectIds = brandToObjectIds.Values.SelectMany(obj => obj).ToList(),
                QueryContext = new QueryContextFields(brands, applicationSettings.CurrentUnits, applicationSettings.CurrentLanguage,
                                false, SearchBasis.SearchDbAndSubstitutes)
            };

            // Binds to the inherited overload that takes a LocalAvailabilityRequest, not to this
            // method.
            return GetLocalAvailability(request);
        }

        /// <summary>
        /// The explicit base qualifier is needed because this method has matching parameters;
        /// without it the call would resolve to itself and recurse.
        /// </summary>
        public IList<IInventoryItemInfoBase> GetMcInventoryItemsForCurrentUser(IApplicationSettings applicationSettings,
            Dictionary<Brand, List<long>> objectIdsPerBrand = null, Dictionary<Brand, List<string>> orderNumbersPerBrand = null) =>
            base.GetMcInventoryItemsForCurrentUser(applicationSettings, objectIdsPerBrand, orderNumbersPerBrand);

        /// <summary>
        /// The trailing null selects the inherited overload with one more parameter. The other
        /// members below that end in null rely on the same mechanism to avoid calling themselves.
        /// </summary>
        public bool AddItemToMcInventoryForCurrentUser(IApplicationSettings applicationSettings, long objectId,
            string partNumber, Brand brand = Brand.NotSet) =>
            AddItemToMcInventoryForCurrentUser(applicationSettings, objectId, partNumber, brand, null);

        public bool DeleteItemFromMcInventoryForCurrentUser(IApplicationSettings applicationSettings, long objectId, Brand brand = Brand.NotSet) =>
            DeleteItemFromMcInventoryForCurrentUser(applicationSettings, objectId, brand, null);

        public bool ValidateToolBossToken(string token, int inventorySystemId, IApplicationSettings applicationSettings) =>
            ValidateToolBossToken(token, inventorySystemId, applicationSettings, null);

        public IList<IInventoryItemInfo> GetToolBossItemsForUser(int userInventoryId, IApplicationSettings applicationSettings) =>
            GetToolBossItemsForUser(userInventoryId, applicationSettings, null);

        public IList<IInventoryInfo> GetCurrentUserInventories(IApplicationSettings applicationSettings) =>
            GetCurrentUserInventories(applicationSettings, null);

        public bool RefreshCurrentUserInventoryItems(IApplicationSettings applicationSettings) =>
            RefreshCurrentUserInventoryItems(applicationSettings, null);

        public bool DeleteCurrentUserInventories(IList<int> userInventoryIds, IApplicationSettings applicationSettings) =>
            DeleteCurrentUserInventories(userInventoryIds, applicationSettings, null);

        public IList<IInventoryInfo> AddOrUpdateCurrentUserInventories(IList<IInventoryInfo> inventories, IApplicationSettings applicationSettings) =>
            AddOrUpdateCurrentUserInventories(inventories, applicationSettings, null);

        public List<IInventorySystemInfo> GetInventorySystemTypes(IApplicationSettings appSettings) => GetInventorySystemTypes(appSettings, null);

        public List<IInventoryItemInfo> GetAllInventoryItemsForCurrentUser(IApplicationSettings applicationSettings) =>
            GetAllInventoryItemsForCurrentUser(applicationSettings, null);

        public List<IInventoryItemInfoBase> GetPrimaryInventoryItemsForCurrentUser(IApplicationSettings applicationSettings) =>
            base.GetPrimaryInventoryItemsForCurrentUser(applicationSettings);

        /// <summary>
        /// Handled entirely by the local MatrixAgent instead of the inherited service client.
        /// </summary>
        public IOperationResult<string> ValidateMatrixPath(string exePath, IApplicationSettings applicationSettings) =>
            _matrixAgent.ValidateExePath(exePath);

        public IOperationResult<IAvailabilityInfo> GetMatrixLocalAvailability(string exePath, string itemCode, string brandSupplierCode) =>
            _matrixAgent.GetAvailability(exePath, itemCode, brandSupplierCode);

        public IAddInventoryItemResult AddInventoryItem(IInventoryItemInfo inventoryItemInfo, IApplicationSettings applicationSettings) =>
            base.AddInventoryItem(inventoryItemInfo, applicationSettings);

        public bool DeleteInventoryItems(List<IInventoryItemInfo> inventoryItemInfos, IApplicationSettings applicationSettings) =>
            base.DeleteInventoryItems(inventoryItemInfos, applicationSettings);

        public int CopyInventoryItems(List<IInventoryItemInfo> inventoryItemInfos, int userInventoryId, IApplicationSettings applicationSettings) =>
            base.CopyInventoryItems(inventoryItemInfos, userInventoryId, applicationSettings);

        public int AddProductsToInventory(List<IToolProductInfo> productInfos, int userInventoryId, IApplicationSettings applicationSettings) =>
            base.AddProductsToInventory(productInfos, userInventoryId, applicationSettings);

        /// <summary>
        /// Null is the only argument passed, which selects the inherited one-parameter overload.
        /// </summary>
        public Stream GenerateImportItemsTemplate() => GenerateImportItemsTemplate(null);

        public bool UpdateInventoryItem(IInventoryItemInfo inventoryItemInfo, string quantity, string customerPartNumber, IApplicationSettings applicationSettings) =>
            base.UpdateInventoryItem(inventoryItemInfo, quantity, customerPartNumber, applicationSettings);

        public bool UpdateUncatalogedInventoryItem(IInventoryItemInfo inventoryItemInfo, string description, string catalogNumber, string grade,
            IApplicationSettings applicationSettings) =>
            base.UpdateUncatalogedInventoryItem(inventoryItemInfo, description, catalogNumber, grade, applicationSettings);

        public IImportInventoryItemsResult ImportInventoryItems(int userInventoryId, List<IInventoryLineItem> inventoryLineItems, IApplicationSettings applicationSettings) =>
            base.ImportInventoryItems(userInventoryId, inventoryLineItems, applicationSettings);
    }
}
