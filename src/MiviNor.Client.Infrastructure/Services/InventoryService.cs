/*
 * Exposes inventory, availability and customer part number queries for a session by forwarding
 * each one to the data providers of the session's current user. The provider chain is read again
 * on every call rather than cached, so each call uses whatever provider the user holds at that
 * moment. Instances are created only through `Create`, which goes through a static factory
 * delegate to the private constructor. That constructor rejects a null session.
 * `GetMatrixLocalAvailability` is the only method with its own logic: it returns null when matrix
 * availability is not supported or the brand is unknown. Otherwise it passes the brand's supplier
 * code instead of the brand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations;
using MiviNor.Interface;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.Services
{
	public class InventoryService : IInventoryService
	{
		readonly ISession _session;

		/// <summary>
		/// Both capability flags are read from the inventory provider on each access, so they
		/// follow the provider's current state.
		/// </summary>
		public bool CanRequestLocalAvailability => _session.Info.User.DataProvider.InventoryDataProvider.CanRequestLocalAvailability;

		public bool CanRequestMatrixLocalAvailability => _session.Info.User.DataProvider.InventoryDataProvider.CanRequestMatrixLocalAvailability;

		static readonly Func<ISession, IInventoryService> __factoryMethod = (session) =>
		{
			return new InventoryService(session);
		};

		public static IInventoryService Create(ISession session)
		{
			return __factoryMethod(session);
		}

		/// <summary>
		/// Private, so `Create` is the only way to build an instance.
		/// </summary>
		private InventoryService(ISession session)
		{
			if (session == null)
				throw new ArgumentNullException(nameof(session));

			_session = session;
		}

		public IList<IItemGlobalAvailability> GetGlobalAvailability(IList<long> objectIds, Enum.Brand brand)
		{
			return _session.Info.User.DataProvider.ECommerceDataProvider.GetGlobalAvailability(objectIds, brand);
		}

		/// <summary>
		/// Availability is requested per brand: each brand maps to its object ids, and the product
		/// infos are passed along unchanged.
		/// </summary>
		public IList<IItemLocalAvailability> GetLocalAvailability(IInventorySystemInfo inventorySystemInfo, Dictionary<Enum.Brand, List<long>> brandToObjectIds, List<IToolProductInfo> productInfos)
		{
			return _session.Info.User.DataProvider.InventoryDataProvider.GetLocalAvailability(inventorySystemInfo, brandToObjectIds, productInfos);
		}

		public Dictionary<string, Dictionary<IInventoryInfo, IOperationResult<IAvailabilityInfo>>> GetMatrixLocalAvailability(List<string> orderNumbers, Enum.Brand brand)
		{
			// Null, not an empty dictionary, signals that the request was not possible; callers
			// must check for it.
			if (!CanRequestMatrixLocalAvailability)
				return null;

			// The brand enum is matched against the configured client brands, because the provider
			// expects the supplier code, not the enum.
			var selectedBrand = ClientBranding.Instance.Brands.FirstOrDefault(b => b.Brand == brand);
			if (selectedBrand == null)
				return null;

			return _session.Info.User.DataProvider.InventoryDataProvider.GetMatrixLocalAvailability(orderNumbers, selectedBrand.BrandSupplierCode);
		}

		public IInventoryItemInfo FindToolBossItem(long objectId, Enum.Brand brand)
		{
			return _session.Info.User.DataProvider.InventoryDataProvider.FindToolBossItem(objectId, brand);
		}

		public ICustomerPartNumberInfo GetCustomerPartNumber(long objectId, Enum.Brand brand)
		{
			return _session.Info.User.DataProvider.InventoryDataProvider.GetCustomerPartNumber(objectId, brand);
		}

		public ICustomerPartNumberInfo GetCustomerPartNumber(string orderNumber, Enum.Brand brand)
		{
			return _session.Info.User.DataProvider.InventoryDataProvider.GetCustomerPartNumber(orderNumber, brand);
		}

		public IList<ICustomerPartNumberInfo> GetCustomerPartNumbers(Dictionary<Enum.Brand, List<long>> orderIdsPerBrand)
		{
			return _session.Info.User.DataProvider.InventoryDataProvider.GetCustomerPartNumbers(orderIdsPerBrand);
		}

		/// <summary>
		/// Same input shape as `GetCustomerPartNumbers`, but answered by the provider's tool-boss
		/// source.
		/// </summary>
		public IList<ICustomerPartNumberInfo> GetCustomerPartNumbersFromToolBoss(Dictionary<Enum.Brand, List<long>> orderIdsPerBrand)
		{
			return _session.Info.User.DataProvider.InventoryDataProvider.GetCustomerPartNumbersFromToolBoss(orderIdsPerBrand);
		}

		public bool UpdateItemInInventory(long objectId, string partNumber, Enum.Brand brand)
		{
			return _session.Info.User.DataProvider.InventoryDataProvider.UpdateItemInInventory(objectId, partNumber, brand);
		}
	}
}
