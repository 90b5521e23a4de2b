using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using Xunit;
using Fake = MiviNor.Tests.FeedsSpeedsViewModelTests.Fake;

namespace MiviNor.Tests
{
    public class ArtworkPageTests
    {
        private static ToolItemArtworkPageViewModel LoadPage()
        {
            ApplicationObjectsProvider.Instance.Set<IApplicationConfiguration>(Fake.Create<IApplicationConfiguration>(new Dictionary<string, object>()));
            var properties = Fake.Create<INodeCallOutChildrenProperties>(new Dictionary<string, object>
            {
                ["PropertiesValues"] = new Dictionary<ItemBase, Dictionary<PropId, string>>
                {
                    [new ItemBase(1)] = new Dictionary<PropId, string> { [PropId.Name] = "Single" },
                    [new ItemBase(2)] = new Dictionary<PropId, string> { [PropId.Name] = "Part A", [PropId.HiddenProductKey] = "K" },
                    [new ItemBase(3)] = new Dictionary<PropId, string> { [PropId.Name] = "Part B", [PropId.HiddenProductKey] = "K" },
                },
                ["ProductsToFlag"] = new Dictionary<ProductFlag, List<long>> { [ProductFlag.MakeToOrder] = new List<long> { 3 } },
            });
            var values = new Dictionary<string, object>
            {
                ["GetProvider"] = Fake.Create<IToolsTreeDataProvider>(new Dictionary<string, object> { ["GetToolItemProperties"] = properties }),
            };
            var page = new ToolItemArtworkPageViewModel(Fake.Create<IApplicationContext>(values), Fake.Create<IActivity>(values), null);
            page.Initialize(new TreeItemsLeafSourceInfo(10, Brand.Undefined, "Node", null, null, new List<IToolItemInfoExtended>(), AssemblyToolItemSide.Invalid, null), null, null);
            Assert.True(page.UpdateData(out _));
            return page;
        }

        [Fact]
        public void ProductsSharingAProductKeyBecomeOneCompositeRow()
        {
            var rows = LoadPage().ArtworkToolItems;

            Assert.Equal(2, rows.Count);
            var composite = rows.Single(r => r.ToolItem == null);
            Assert.Equal(new long[] { 2, 3 }, composite.Items.Select(x => x.ToolItem.Item.ID));
            Assert.All(composite.Items, x => Assert.Same(composite, x.ParentGroup));
            Assert.True(composite.Items[1].MakeToOrder);
            Assert.False(rows.Single(r => r.ToolItem != null).MakeToOrder);
        }

        [Fact]
        public void SelectingAProductFindsPartsAndRejectsUnknownIds()
        {
            var page = LoadPage();

            Assert.True(page.SelectProductInArtworkView(3));
            Assert.Equal("Part B", page.ItemToBeSelected.Name);
            Assert.False(page.SelectProductInArtworkView(99));
        }
    }
}
