/*
 * Bridges client-side purchasing-account objects and a remote e-commerce service for listing,
 * saving, deleting, validating, signing in, linking accounts to orders, fetching customer users
 * and exporting carts. Each public method turns the "Ext" account objects into data contracts:
 * JaldetiaUserAccountInfo for RalteVia and DalnovelConnect, and JaldetiaCustomerAccountInfo for
 * the two customer types. It then calls the service with the stored settings and wraps the reply
 * back into Ext objects or an operation result. The service client and settings are injected once
 * and shared by every call. Dispatch uses the account's Type value plus an `as` cast, and a failed
 * cast gives null instead of an exception.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContracts;
using MiviNor.DataContracts.PurchasingAccount;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Client.Services.Proxy
{
	/// <summary>
	/// Holds no per-call state beyond the two injected dependencies, so one instance can serve many
	/// calls in sequence.
	/// </summary>
	public class PurchasingAccountClient
	{
		/// <summary>
		/// The remote service that every method calls. It is set only in the constructor.
		/// </summary>
		private IECommerceServiceClient ServiceClient { get; set; }

		/// <summary>
		/// Passed as the first argument to every service call.
		/// </summary>
		private IApplicationSettings CurrentSettings { get; set; }

		/// <summary>
		/// Stores both arguments without checking them. A null argument shows up as a
		/// NullReferenceException on the first method that uses it.
		/// </summary>
		public PurchasingAccountClient(MiviNor.Client.ServicesInterface.Remote.IECommerceServiceClient serviceClient,
			MiviNor.Client.ServicesInterface.Settings.IApplicationSettings applicationSettings)
		{
			ServiceClient = serviceClient;
			CurrentSettings = applicationSettings;
		}

		public IList<PurchasingAccountType> GetPurchasingAccountTypes()
		{
			// Each element the service returns is cast to the enum with an explicit cast, and the
			// results are copied into a new list.
			return ServiceClient.GetPurchasingAccountTypes(CurrentSettings).Select(t => ((PurchasingAccountType) t)).ToList();
		}


		public IList<IPurchasingAccountInfoExt> GetPurchasingAccounts()
		{
			// The accounts come back as two separate collections. The conversion below merges them
			// into one name-sorted list.
			var purchasingAccounts = ServiceClient.GetPurchasingAccountsForCurrentUser(CurrentSettings);
			return ConvertPurchasingAccountsToPurchasingAccountInfoExts(purchasingAccounts);
		}

		/// <summary>
		/// Builds one Ext wrapper per account: user accounts first, chosen by Type, then every
		/// customer account with no type check, then a sort by Name. Each wrapper gets the same
		/// object twice, once as is and once cast with `as`. The cast gives null when the object
		/// does not implement that interface. Both GetPurchasingAccounts and
		/// UpsertPurchasingAccounts return through here, so both results share this filtering and
		/// order.
		/// </summary>
		private IList<IPurchasingAccountInfoExt> ConvertPurchasingAccountsToPurchasingAccountInfoExts(IPurchasingAccounts purchasingAccounts)
		{
			IList<IPurchasingAccountInfoExt> list = new List<IPurchasingAccountInfoExt>();
			// A null JaldetiaUserAccounts or JaldetiaCustomerAccounts collection throws when it is
			// iterated. An empty one simply adds nothing.
			foreach (var item in purchasingAccounts.JaldetiaUserAccounts)
			{
				switch (item.Type)
				{
					case PurchasingAccountType.RalteVia:
						{
							list.Add(
								new MiviNor.Data.PurchasingAccount.RalteViaAccountInfoExt(
									item,
									item as IJaldetiaUserAccountInfo));
							break;
						}
					case PurchasingAccountType.DalnovelConnect:
						{
							list.Add(
								new MiviNor.Data.PurchasingAccount.DalnovelCenterAccountInfoExt(
									item,
									item as IJaldetiaUserAccountInfo));
							break;
						}
					// User accounts of any type other than RalteVia and DalnovelConnect are
					// dropped from the result without an error.
					default:
						break;
				}
			}
			foreach (var item in purchasingAccounts.JaldetiaCustomerAccounts)
			{
				list.Add(
					new MiviNor.Data.PurchasingAccount.JaldetiaCustomerAccountInfoExt(
						item,
						item as IJaldetiaCustomerAccountInfo));
			}

			// OrderBy is a stable sort, so equal names keep their insertion order, with user
			// accounts ahead of customer accounts. For example, user "B", customer "A" and
			// customer "B" come out as A, B (user), B (customer). The default string comparer puts
			// null names first.
			return list.OrderBy(t => t.Name).ToList();
		}


		public IList<IPurchasingAccountInfoExt> UpsertPurchasingAccounts(
			IList<IPurchasingAccountInfoExt> purchasingAccounts)
		{
			// Both lists start empty, so the service gets non-null collections even when the input
			// holds no account of one kind.
			var accounts = new PurchasingAccounts()
			{
				JaldetiaCustomerAccounts = new List<IJaldetiaCustomerAccountInfo>(),
				JaldetiaUserAccounts = new List<IJaldetiaUserAccountInfo>()
			};

			// The checks run in a fixed order: RalteVia, then DalnovelCenter, then customer. An
			// item that implements more than one of these interfaces goes only to the first match.
			// An item that matches none is skipped without an error. Within each list the input
			// order is kept.
			foreach (var item in purchasingAccounts)
			{
				var ralteViaAccountInfoExt = item as IRalteViaAccountInfoExt;
				if (ralteViaAccountInfoExt != null)
				{
					var jaldetiaUserAccountInfo = new JaldetiaUserAccountInfo();

					jaldetiaUserAccountInfo.Id = ralteViaAccountInfoExt.Id;
					jaldetiaUserAccountInfo.Name = ralteViaAccountInfoExt.Name;
					jaldetiaUserAccountInfo.IsDefault = ralteViaAccountInfoExt.IsDefault;
					jaldetiaUserAccountInfo.IsValid = ralteViaAccountInfoExt.IsValid;
					// The type is fixed by the branch, not read from the item, so the interface
					// the item implements decides what is sent.
					jaldetiaUserAccountInfo.Type = PurchasingAccountType.RalteVia;
					jaldetiaUserAccountInfo.DefaultSalesOrg = ralteViaAccountInfoExt.DefaultSalesOrg;

					accounts.JaldetiaUserAccounts.Add(jaldetiaUserAccountInfo);
					continue;
				}

				var dalnovelCenterAccountInfoExt = item as IDalnovelCenterAccountInfoExt;
				if (dalnovelCenterAccountInfoExt != null)
				{
					var jaldetiaUserAccountInfo = new JaldetiaUserAccountInfo();

					jaldetiaUserAccountInfo.Id = dalnovelCenterAccountInfoExt.Id;
					jaldetiaUserAccountInfo.Name = dalnovelCenterAccountInfoExt.Name;
					jaldetiaUserAccountInfo.IsDefault = dalnovelCenterAccountInfoExt.IsDefault;
					jaldetiaUserAccountInfo.IsValid = dalnovelCenterAccountInfoExt.IsValid;
					jaldetiaUserAccountInfo.Type = PurchasingAccountType.DalnovelConnect;
					jaldetiaUserAccountInfo.DefaultSalesOrg = dalnovelCenterAccountInfoExt.DefaultSalesOrg;

					accounts.JaldetiaUserAccounts.Add(jaldetiaUserAccountInfo);
					continue;
				}

				var jaldetiaCustomerAccountInfoExt = item as IJaldetiaCustomerAccountInfoExt;
				if (jaldetiaCustomerAccountInfoExt != null)
				{
					var jaldetiaCustomerAccountInfo = new JaldetiaCustomerAccountInfo();

					jaldetiaCustomerAccountInfo.Id = jaldetiaCustomerAccountInfoExt.Id;
					jaldetiaCustomerAccountInfo.Name = jaldetiaCustomerAccountInfoExt.Name;
					jaldetiaCustomerAccountInfo.IsDefault = jaldetiaCustomerAccountInfoExt.IsDefault;
					jaldetiaCustomerAccountInfo.IsValid = jaldetiaCustomerAccountInfoExt.IsValid;
					// Customer accounts keep their own Type, because JaldetiaCustomer and
					// JaldetiaCustomerDemo share this one contract.
					jaldetiaCustomerAccountInfo.Type = jaldetiaCustomerAccountInfoExt.Type;
					jaldetiaCustomerAccountInfo.SalesOrg = jaldetiaCustomerAccountInfoExt.SalesOrg;
					jaldetiaCustomerAccountInfo.ShipTo = jaldetiaCustomerAccountInfoExt.ShipTo;
					jaldetiaCustomerAccountInfo.SoldTo = jaldetiaCustomerAccountInfoExt.SoldTo;

					accounts.JaldetiaCustomerAccounts.Add(jaldetiaCustomerAccountInfo);
					continue;
				}
			}
			// The returned list reflects what the service sends back after the upsert, re-sorted
			// by name. It is not the input list or the input order.
			return ConvertPurchasingAccountsToPurchasingAccountInfoExts(ServiceClient.UpsertPurchasingAccounts(CurrentSettings, accounts));

		}

		public bool DeletePurchasingAccount(
			IPurchasingAccountInfoExt purchasingAccountInfoExt)
		{
			// The Ext object is passed to the service as is, without being converted into a data
			// contract first.
			return ServiceClient.DeletePurchasingAccount(CurrentSettings, purchasingAccountInfoExt);
		}

		public IPurchasingAccountInfoExt ValidatePurchasingAccount(
			IPurchasingAccountInfoExt accountInfo)
		{
			// A null accountInfo throws here when Type is read. A Type outside these four gives
			// null. A Type that does not match the object's interface also gives null, because the
			// helper's cast fails.
			switch (accountInfo.Type)
			{
				case PurchasingAccountType.RalteVia:
					return ValidateJaldetiaUserAccount(accountInfo);
				case PurchasingAccountType.DalnovelConnect:
					return ValidateDalnovelConnectAccount(accountInfo);
				case PurchasingAccountType.JaldetiaCustomer:
				case PurchasingAccountType.JaldetiaCustomerDemo:
					return ValidateJaldetiaCustomerAccount(accountInfo);
			}

			return null;
		}

		/// <summary>
		/// Shared by ValidatePurchasingAccount and SaveAndValidatePurchasingAccount. The flag
		/// chooses between the validate-only service call and the save-and-validate call. The
		/// contract copies identity and status fields only.
		/// </summary>
		private IPurchasingAccountInfoExt ValidateDalnovelConnectAccount(IPurchasingAccountInfoExt accountInfo, bool isSaveAndValidate = false)
		{
			var dalnovelAccountInfoExt = accountInfo as IDalnovelCenterAccountInfoExt;

			if (dalnovelAccountInfoExt != null)
			{
				var jaldetiaUserAccountInfo = new JaldetiaUserAccountInfo()
				{
					Id = dalnovelAccountInfoExt.Id,
					Name = dalnovelAccountInfoExt.Name,
					IsDefault = dalnovelAccountInfoExt.IsDefault,
					IsValid = dalnovelAccountInfoExt.IsValid,
					Type = PurchasingAccountType.DalnovelConnect,
				};

				// RalteVia and DalnovelConnect use the same user-account service calls. Only the
				// Type placed in the contract tells them apart.
				return Data.PurchasingAccount.PurchasingAccountInfoExt.CreatePurchasingAccountInfoExt(isSaveAndValidate ? ServiceClient.SaveAndValidateJaldetiaUserAccount(CurrentSettings, jaldetiaUserAccountInfo) : ServiceClient.ValidateJaldetiaUserAccount(CurrentSettings, jaldetiaUserAccountInfo));
			}

			return null;
		}

		private IPurchasingAccountInfoExt ValidateJaldetiaCustomerAccount(IPurchasingAccountInfoExt accountInfo, bool isSaveAndValidate = false)
		{
			var jaldetiaCustomerAccountInfoExt = accountInfo as IJaldetiaCustomerAccountInfoExt;

			if (jaldetiaCustomerAccountInfoExt != null)
			{
				// SalesOrg, ShipTo and SoldTo are copied and the user list is not, so the service
				// validates the account without its users.
				var jaldetiaCustomerAccountInfo = new JaldetiaCustomerAccountInfo()
				{
					Id = jaldetiaCustomerAccountInfoExt.Id,
					Name = jaldetiaCustomerAccountInfoExt.Name,
					IsDefault = jaldetiaCustomerAccountInfoExt.IsDefault,
					IsValid = jaldetiaCustomerAccountInfoExt.IsValid,
					Type = jaldetiaCustomerAccountInfoExt.Type,
					SalesOrg = jaldetiaCustomerAccountInfoExt.SalesOrg,
					ShipTo = jaldetiaCustomerAccountInfoExt.ShipTo,
					SoldTo = jaldetiaCustomerAccountInfoExt.SoldTo
				};

				// The customer's own Type is kept, so JaldetiaCustomer and JaldetiaCustomerDemo
				// both pass through this one path.
				return Data.PurchasingAccount.PurchasingAccountInfoExt.CreatePurchasingAccountInfoExt(isSaveAndValidate ? ServiceClient.SaveAndValidateJaldetiaCustomerAccount(CurrentSettings, jaldetiaCustomerAccountInfo) : ServiceClient.ValidateJaldetiaCustomerAccount(CurrentSettings, jaldetiaCustomerAccountInfo));
			}

			return null;
		}


		private IPurchasingAccountInfoExt ValidateJaldetiaUserAccount(IPurchasingAccountInfoExt accountInfo, bool isSaveAndValidate = false)
		{
			var jaldetiaAccountInfoExt = accountInfo as IRalteViaAccountInfoExt;

			if (jaldetiaAccountInfoExt != null)
			{
				var jaldetiaUserAccountInfo = new JaldetiaUserAccountInfo()
				{
					Id = jaldetiaAccountInfoExt.Id,
					Name = jaldetiaAccountInfoExt.Name,
					IsDefault = jaldetiaAccountInfoExt.IsDefault,
					IsValid = jaldetiaAccountInfoExt.IsValid,
					Type = PurchasingAccountType.RalteVia,
				};

				// The service reply goes to the same factory as the other validate helpers, which
				// builds the result object from it.
				return Data.PurchasingAccount.PurchasingAccountInfoExt.CreatePurchasingAccountInfoExt(isSaveAndValidate ? ServiceClient.SaveAndValidateJaldetiaUserAccount(CurrentSettings, jaldetiaUserAccountInfo) : ServiceClient.ValidateJaldetiaUserAccount(CurrentSettings, jaldetiaUserAccountInfo));
			}

			return null;
		}

		/// <summary>
		/// Only RalteVia and DalnovelConnect accounts can sign in here. Customer accounts, other
		/// types and a null account all give null.
		/// </summary>
		public IPurchasingAccountInfoExt AuthenticatePurchasingAccount(List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo, ICredentialsBase credentialsBase)
		{
			if (purchasingAccountInfo == null)
			{
				return null;
			}

			switch (purchasingAccountInfo.Type)
			{
				case PurchasingAccountType.RalteVia:
					return AuthenticateRalteViaAccount(brands, purchasingAccountInfo, credentialsBase);
				case PurchasingAccountType.DalnovelConnect:
					return AuthenticateDalnovelCenterAccount(brands, purchasingAccountInfo, credentialsBase);
			}

			return null;
		}


		/// <summary>
		/// The contract sent for sign-in carries only identity and status fields. The credentials
		/// and brands travel as separate arguments.
		/// </summary>
		private IPurchasingAccountInfoExt AuthenticateRalteViaAccount(List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo, ICredentialsBase credentialsBase)
		{
			var jaldetiaAccountInfoExt = purchasingAccountInfo as IRalteViaAccountInfoExt;

			if (jaldetiaAccountInfoExt != null)
			{
				var jaldetiaUserAccountInfo = new JaldetiaUserAccountInfo()
				{
					Id = jaldetiaAccountInfoExt.Id,
					Name = jaldetiaAccountInfoExt.Name,
					IsDefault = jaldetiaAccountInfoExt.IsDefault,
					IsValid = jaldetiaAccountInfoExt.IsValid,
					Type = PurchasingAccountType.RalteVia,
				};

				// IsForCustomTool is passed only for RalteVia. DalnovelConnect sign-in always
				// sends false.
				var authenticate = ServiceClient.AuthenticateJaldetiaUserAccount(CurrentSettings, brands, credentialsBase, jaldetiaUserAccountInfo, jaldetiaAccountInfoExt.IsForCustomTool);

				// The service result is passed as both constructor arguments, just as the list
				// conversion passes each account twice.
				return new Data.PurchasingAccount.RalteViaAccountInfoExt(authenticate, authenticate);
			}

			return null;
		}

		private IPurchasingAccountInfoExt AuthenticateDalnovelCenterAccount(List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo, ICredentialsBase credentialsBase)
		{
			var dalnovelAccountInfoExt = purchasingAccountInfo as IDalnovelCenterAccountInfoExt;

			if (dalnovelAccountInfoExt != null)
			{
				var jaldetiaUserAccountInfo = new JaldetiaUserAccountInfo()
				{
					Id = dalnovelAccountInfoExt.Id,
					Name = dalnovelAccountInfoExt.Name,
					IsDefault = dalnovelAccountInfoExt.IsDefault,
					IsValid = dalnovelAccountInfoExt.IsValid,
					Type = PurchasingAccountType.DalnovelConnect,
				};

				// This is the same service call as RalteVia sign-in, with the DalnovelConnect type
				// in the contract and a fixed false for the last argument.
				var authenticate = ServiceClient.AuthenticateJaldetiaUserAccount(CurrentSettings, brands, credentialsBase, jaldetiaUserAccountInfo, false);

				return new Data.PurchasingAccount.DalnovelCenterAccountInfoExt(authenticate, authenticate);
			}
			return null;
		}

		/// <summary>
		/// Builds at most one of the two contracts and leaves the other null. Which one is built is
		/// chosen by Type. An unknown Type or a failed cast leaves both null, and the service is
		/// still called with them. Only a null account skips the service and returns null.
		/// </summary>
		internal IOperationResult<MiviNor.DataContractsInterface.eCommerce.IOrderInfo> LinkPurchasingAccountToOrder(long orderId, IPurchasingAccountInfoExt purchasingAccountInfo, ICredentialsBase credentials)
		{
			if (purchasingAccountInfo == null)
			{
				return null;
			}

			MiviNor.DataContractsInterface.PurchasingAccount.IJaldetiaUserAccountInfo jaldetiaUserAccountInfo = null;
			MiviNor.DataContractsInterface.PurchasingAccount.IJaldetiaCustomerAccountInfo jaldetiaCustomerAccountInfo = null;

			switch (purchasingAccountInfo.Type)
			{
				case PurchasingAccountType.RalteVia:
					{
						var jaldetiaAccountInfoExt = purchasingAccountInfo as IRalteViaAccountInfoExt;

						if (jaldetiaAccountInfoExt != null)
						{
							jaldetiaUserAccountInfo = new JaldetiaUserAccountInfo()
							{
								Id = jaldetiaAccountInfoExt.Id,
								Name = jaldetiaAccountInfoExt.Name,
								IsDefault = jaldetiaAccountInfoExt.IsDefault,
								IsValid = jaldetiaAccountInfoExt.IsValid,
								Type = PurchasingAccountType.RalteVia,
							};
						}
						break;
					}
				case PurchasingAccountType.DalnovelConnect:
					{
						var dalnovelAccountInfoExt = purchasingAccountInfo as IDalnovelCenterAccountInfoExt;

						if (dalnovelAccountInfoExt != null)
						{
							jaldetiaUserAccountInfo = new JaldetiaUserAccountInfo()
							{
								Id = dalnovelAccountInfoExt.Id,
								Name = dalnovelAccountInfoExt.Name,
								IsDefault = dalnovelAccountInfoExt.IsDefault,
								IsValid = dalnovelAccountInfoExt.IsValid,
								Type = PurchasingAccountType.RalteVia,
							};
						}
						break;
					}
				case PurchasingAccountType.JaldetiaCustomer:
				case PurchasingAccountType.JaldetiaCustomerDemo:
					{
						var jaldetiaCustomerAccountInfoExt = purchasingAccountInfo as IJaldetiaCustomerAccountInfoExt;
						if (jaldetiaCustomerAccountInfoExt != null)
						{
							// Unlike validation, linking also sends the account's users. Each
							// entry's ObjectData fields are copied and its IsSelected flag is
							// kept. A null JaldetiaUserInfos makes Select throw
							// ArgumentNullException, and a null ObjectData throws when it is read.
							jaldetiaCustomerAccountInfo = new JaldetiaCustomerAccountInfo()
							{
								Id = jaldetiaCustomerAccountInfoExt.Id,
								Name = jaldetiaCustomerAccountInfoExt.Name,
								IsDefault = jaldetiaCustomerAccountInfoExt.IsDefault,
								IsValid = jaldetiaCustomerAccountInfoExt.IsValid,
								Type = jaldetiaCustomerAccountInfoExt.Type,
								SalesOrg = jaldetiaCustomerAccountInfoExt.SalesOrg,
								ShipTo = jaldetiaCustomerAccountInfoExt.ShipTo,
								SoldTo = jaldetiaCustomerAccountInfoExt.SoldTo,
								JaldetiaUserInfos = new List<DataContractsInterface.PurchasingAccount.IJaldetiaUserInfo>(jaldetiaCustomerAccountInfoExt.JaldetiaUserInfos.Select(info => new JaldetiaUserInfo()
								{
									JaldetiaUserId = info.ObjectData.JaldetiaUserId,
									FirstName = info.ObjectData.FirstName,
									LastName = info.ObjectData.LastName,
									UserName = info.ObjectData.UserName,
									IsSelected = info.IsSelected
								}))
							};
						}
						break;
					}
			}

			// The service reply is wrapped in an operation result. The wrapper is built for every
			// non-null account, even when both contracts are null.
			return new Data.DataOperationResult<MiviNor.DataContractsInterface.eCommerce.IOrderInfo>(ServiceClient.LinkPurchasingAccountToOrder(CurrentSettings, orderId, credentials, jaldetiaUserAccountInfo, jaldetiaCustomerAccountInfo));
		}

		public IPurchasingAccountInfoExt SaveAndValidatePurchasingAccount(
			IPurchasingAccountInfoExt accountInfo)
		{
			// Mirrors ValidatePurchasingAccount with the flag set to true, so the same cases
			// return null and a null accountInfo throws.
			switch (accountInfo.Type)
			{
				case PurchasingAccountType.RalteVia:
					return ValidateJaldetiaUserAccount(accountInfo, true);
				case PurchasingAccountType.DalnovelConnect:
					return ValidateDalnovelConnectAccount(accountInfo, true);
				case PurchasingAccountType.JaldetiaCustomer:
				case PurchasingAccountType.JaldetiaCustomerDemo:
					return ValidateJaldetiaCustomerAccount(accountInfo, true);
			}

			return null;
		}

		/// <summary>
		/// The returned users are built from the JaldetiaUserInfos of the request object. A null
		/// service response gives null.
		/// </summary>
		public IList<IJaldetiaUserInfoExt> GetJaldetiaUserInfos(IJaldetiaCustomerAccountInfoExt jaldetiaCustomerAccountInfoExt)
		{
			if (jaldetiaCustomerAccountInfoExt == null)
			{
				return null;
			}

			// The request contract carries the customer's identity, type and sales fields but no
			// user list.
			var jaldetiaCustomerAccountInfo = new JaldetiaCustomerAccountInfo()
			{
				Id = jaldetiaCustomerAccountInfoExt.Id,
				Name = jaldetiaCustomerAccountInfoExt.Name,
				IsDefault = jaldetiaCustomerAccountInfoExt.IsDefault,
				IsValid = jaldetiaCustomerAccountInfoExt.IsValid,
				Type = jaldetiaCustomerAccountInfoExt.Type,
				SalesOrg = jaldetiaCustomerAccountInfoExt.SalesOrg,
				ShipTo = jaldetiaCustomerAccountInfoExt.ShipTo,
				SoldTo = jaldetiaCustomerAccountInfoExt.SoldTo
			};

			var response = ServiceClient.GetJaldetiaUserInfos(CurrentSettings, jaldetiaCustomerAccountInfo);

			return response != null ? new List<IJaldetiaUserInfoExt>(jaldetiaCustomerAccountInfo.JaldetiaUserInfos.Select(info => new Data.PurchasingAccount.JaldetiaUserInfoExt(info))) : null;
		}

		/// <summary>
		/// Unlike the other methods, this one has no null check: a null account or a null
		/// JaldetiaUserInfos throws. Selected users are sent with the cart for the order.
		/// </summary>
		public MiviNor.Interface.IOperationResult<MiviNor.DataContractsInterface.eCommerce.IOrderInfo> ExportCart(List<Brand> shoppingCartBrands, long orderId, IJaldetiaCustomerAccountInfoExt jaldetiaCustomerAccountInfoExt)
		{
			// Every user is sent, selected or not, each with its IsSelected flag. Each entry's
			// ObjectData is read, so a null ObjectData throws.
			var jaldetiaCustomer = new JaldetiaCustomerAccountInfo()
			{
				Id = jaldetiaCustomerAccountInfoExt.Id,
				Name = jaldetiaCustomerAccountInfoExt.Name,
				IsDefault = jaldetiaCustomerAccountInfoExt.IsDefault,
				IsValid = jaldetiaCustomerAccountInfoExt.IsValid,
				Type = jaldetiaCustomerAccountInfoExt.Type,
				SalesOrg = jaldetiaCustomerAccountInfoExt.SalesOrg,
				ShipTo = jaldetiaCustomerAccountInfoExt.ShipTo,
				SoldTo = jaldetiaCustomerAccountInfoExt.SoldTo,
				JaldetiaUserInfos = new List<DataContractsInterface.PurchasingAccount.IJaldetiaUserInfo>(jaldetiaCustomerAccountInfoExt.JaldetiaUserInfos.Select(info => new JaldetiaUserInfo()
				{
					JaldetiaUserId = info.ObjectData.JaldetiaUserId,
					FirstName = info.ObjectData.FirstName,
					LastName = info.ObjectData.LastName,
					UserName = info.ObjectData.UserName,
					IsSelected = info.IsSelected
				}))
			};

			// The service reply is wrapped in an operation result the same way as in
			// LinkPurchasingAccountToOrder.
			return new Data.DataOperationResult<MiviNor.DataContractsInterface.eCommerce.IOrderInfo>(ServiceClient.ExportCart(CurrentSettings, shoppingCartBrands, orderId, jaldetiaCustomer));
		}
	}
}
