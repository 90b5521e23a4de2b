// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// CustomSolution.svc — custom tool requests and quotes. Both need a validated purchasing account, and the
// stand-in validates none, so neither goes through; a custom tool's parent node comes from catalogue.xml.
using System.Linq;
using MiviNor.DataContracts.CustomSolution;
using MiviNor.Enumerations.Constants;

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
                    state.RequireUser(call);
                    call.Read<CustomToolRequestContext>();
                    throw ServerState.NotAuthorized(UserOperationResult.UserNotAuthorized, call, "No purchasing account is validated here, so no custom tool is priced.");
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
