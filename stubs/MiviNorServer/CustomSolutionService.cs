// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// CustomSolution.svc — custom tool requests and quotes. A request needs a purchasing account a test's own call validated:
// it is kept as a cart holding the custom tool, with the configuration it carries, and has no price (nothing is paid here);
// the answer prices the base tool (its listPrice in catalogue.xml) for the quantity asked (at least the minimum order quantity),
// available in that quantity today where the catalogue stocks it (availableAt); a quote is never requested, as no payment can
// be taken. A custom tool's parent node comes from catalogue.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using MiviNor.DataContracts.CustomSolution;
using MiviNor.DataContracts.eCommerce;
using MiviNor.DataContractsInterface.CustomSolution;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Shop;

namespace MiviNorServer
{
    public static class CustomSolutionService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("CustomSolution", "RequestCustomToolQuote", call =>
            {
                lock (state)
                {
                    var request = call.Read<RequestCustomToolQuoteContext>();
                    return ECommerceService.Result(ECommerceService.Order(state, state.RequireUser(call), request.OrderId), false,
                        "No purchasing account is validated here, so no custom tool quote is requested.");
                }
            });
            router.Add("CustomSolution", "CreateCustomToolRequest", call =>
            {
                lock (state)
                {
                    var user = state.RequireUser(call);
                    var request = call.Read<CustomToolRequestContext>();
                    if (request.CredentialsBase?.UserName == null || !user.ValidPurchasingAccounts.Contains(request.CredentialsBase.UserName))
                        throw ServerState.NotAuthorized(UserOperationResult.UserNotAuthorized, call, "The purchasing account is not validated, so no custom tool is requested.");
                    using var unzip = new GZipStream(new MemoryStream(request.ConfigurationData), CompressionMode.Decompress);
                    var configuration = new StreamReader(unzip, System.Text.Encoding.Unicode).ReadToEnd();
                    long id = state.Orders.Select(o => o.OrderId).DefaultIfEmpty(0).Max() + 1;
                    state.Orders.Add(new OrderInfo
                    {
                        OrderId = id, Title = "Custom tool " + request.CustomToolType, Status = OrderStatus.Open, OwnedBy = user.Info.EmailAddress, CreatedBy = user.Info.DisplayName,
                        IsOwnedByCurrentUser = true, DateCreated = DateTime.UtcNow, DateModified = DateTime.UtcNow, RecipientInfo = request.SoldTo, ShippingAddress = request.ShipTo,
                        OrderItems = new List<IOrderItemInfo> { new OrderItemInfo { OrderItemId = id * 1000 + 1, OrderItemType = OrderItemType.CustomTool, ItemRowNumber = 1,
                            AssemblyToolItemId = request.CustomToolReferencedObjectId, Quantity = 1, Name = "Custom tool " + request.CustomToolType } }
                    });
                    state.CustomToolConfigurations[id] = configuration;
                    const int minimumOrderQuantity = 1;
                    var quantity = Math.Max(minimumOrderQuantity, request.Quantities?.DefaultIfEmpty(0).Max() ?? 0);
                    var baseTool = catalogue.Items.FirstOrDefault(i => i.Id == request.CustomToolReferencedObjectId);
                    var prices = new List<ICustomToolItemPriceAvailabilityInfo>();
                    if (baseTool != null && baseTool.Values.TryGetValue("listPrice", out var listPrice))
                    {
                        var unitPrice = decimal.Parse(listPrice, CultureInfo.InvariantCulture);
                        var stocked = baseTool.Values.GetValueOrDefault("availableAt", "") != "";
                        prices.Add(new CustomToolItemPriceAvailabilityInfo { UnitListPrice = unitPrice, UnitNetPrice = unitPrice, TotalNetPrice = quantity * unitPrice,
                            AvailableQuantity = stocked ? quantity : 0, AvailableOn = stocked ? DateTime.UtcNow.Date : null });
                    }
                    return new CustomToolPriceAvailabilityInfo
                    {
                        ConfigurationId = state.CustomToolConfigurations.Count, OrderId = id, JobId = request.JobId, Currency = "USD", MinimumOrderQuantity = minimumOrderQuantity,
                        PriceAvailabilityInfos = prices, SoldToUsed = request.SoldTo, ShipToUsed = request.ShipTo,
                        CustomToolType = request.CustomToolType, CustomToolConfigurateMode = request.CustomToolConfigurateMode, ParentModuleIdsOfToolMatchingConfiguration = new List<long>()
                    };
                }
            });
            router.Add("CustomSolution", "GetCustomToolParentNodeId", call =>
            {
                state.RequireSession(call);
                var objectId = call.Arg(MiviNor.Common.Core.ArgumentNames.ObjectId);
                return catalogue.Items.FirstOrDefault(i => i.Id.ToString() == objectId)?.ParentId
                    ?? throw ServiceFault.Argument("objectId", "There is no tool " + objectId + " in the catalogue.");
            });
        }
    }
}
