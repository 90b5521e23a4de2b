// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// the insert calls of ToolProduct.svc (the inserts that fit an assembly's tool item, offered as its insert group)
// and of RuleEngine.svc (ranking those inserts), from the items of catalogue.xml whose fits names the tool body.
using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;

namespace MiviNorServer
{
    public static class InsertRankingService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("ToolProduct", "GetWorkpieceConnectableItemsInformationExt", call =>
            {
                var context = call.Read<GetConnectableItemsContext>();
                lock (state)
                {
                    var user = state.RequireUser(call);
                    // The assembly item's catalogue item; an id that is no assembly item of the user's is a catalogue item's.
                    var item = state.ToolAssemblies.Where(a => a.Owner == user).SelectMany(a => a.Items).FirstOrDefault(i => i.Id == context.AssemblyToolItemId);
                    return InsertGroup(catalogue, item?.ObjectId ?? context.AssemblyToolItemId)
                        ?? new ConnectableItemsGroupInformation { ConnectableItems = new Dictionary<IRelatedItemsGroupKey, IItemsInformation>() };
                }
            });
        }

        /// <summary>The inserts that fit a catalogue item, as its insert group (ranked); null when none fits it.</summary>
        public static ConnectableItemsGroupInformation InsertGroup(Catalogue catalogue, long objectId)
        {
            var inserts = catalogue.Items.Where(i => ToolProductService.Ids(i.Values.GetValueOrDefault("fits")).Contains(objectId)).ToList();
            if (inserts.Count == 0)
                return null;
            var key = new RelatedItemsGroupKey { Brand = inserts[0].Brand, GroupId = (int)AssemblyItemGroup.Insert, GroupDescription = "Insert", PortNumber = 1 };
            return new ConnectableItemsGroupInformation
            {
                ConnectableItems = new Dictionary<IRelatedItemsGroupKey, IItemsInformation>
                {
                    [key] = new ItemsInformation { Items = inserts.Select(i => (IParentChildObject)new ParentChildObject { ObjectId = i.Id, ParentObjId = i.ParentId }).ToList() }
                },
                SupportInsertRanking = true, MandatoryFiltersToSupportRanking = new List<PropId>()
            };
        }
    }
}
