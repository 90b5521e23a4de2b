/*
 * Builds a ToolItemArtworkPageViewModel over fakes made from dictionaries whose keys name the
 * members the page reads, loads it once through Initialize and UpdateData, and checks the rows,
 * bullets, unit conversion and selection it derives. LoadPage gives every test the same three
 * items: item 1 on its own, and items 2 and 3 sharing product key "K". Callers can add entries to
 * the properties fake.
 */
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using Xunit;
using Fake = MiviNor.Tests.JobViewModelsTests.Fake;

namespace MiviNor.Tests
{
    public class ArtworkPageTests
    {
        private static ToolItemArtworkPageViewModel LoadPage(Dictionary<string, object> loaded = null)
        {
            // The page reads its configuration through the process-wide provider, so an empty fake
            // is installed first; this replaces whatever an earlier test set there.
            ApplicationObjectsProvider.Instance.Set<IApplicationConfiguration>(Fake.Create<IApplicationConfiguration>(new Dictionary<string, object>()));
            // The caller's entries are copied first and the initializer runs after, so
            // "PropertiesValues" and "ProductsToFlag" always overwrite a caller's entries under
            // those keys. Only item 3 is flagged make-to-order.
            var properties = Fake.Create<INodeCallOutChildrenProperties>(new Dictionary<string, object>(loaded ?? new Dictionary<string, object>())
            {
                ["PropertiesValues"] = new Dictionary<ItemBase, Dictionary<PropId, string>>
                {
                    [new ItemBase(1)] = new Dictionary<PropId, string> { [PropId.Name] = "Single" },
                    [new ItemBase(2)] = new Dictionary<PropId, string> { [PropId.Name] = "Part A", [PropId.HiddenProductKey] = "K" },
                    [new ItemBase(3)] = new Dictionary<PropId, string> { [PropId.Name] = "Part B", [PropId.HiddenProductKey] = "K" },
                },
                ["ProductsToFlag"] = new Dictionary<ProductFlag, List<long>> { [ProductFlag.MakeToOrder] = new List<long> { 3 } },
            });
            // One dictionary serves both the context fake and the activity fake, so each of them
            // answers GetProvider with the same provider.
            var values = new Dictionary<string, object>
            {
                ["GetProvider"] = Fake.Create<IToolsTreeDataProvider>(new Dictionary<string, object> { ["GetToolItemProperties"] = properties }),
            };
            var page = new ToolItemArtworkPageViewModel(Fake.Create<IApplicationContext>(values), Fake.Create<IActivity>(values), null);
            // The leaf is node 10 with an empty list of tool items, so everything the page shows
            // comes from the properties fake.
            page.Initialize(new TreeItemsLeafSourceInfo(10, Brand.Undefined, "Node", null, null, new List<IToolItemInfoExtended>(), AssemblyToolItemSide.Invalid, null), null, null);
            // A false result would leave the page empty, and the later assertions would fail for
            // an unrelated reason.
            Assert.True(page.UpdateData(out _));
            return page;
        }

        [Fact]
        public void ProductsSharingAProductKeyBecomeOneCompositeRow()
        {
            var rows = LoadPage().ArtworkToolItems;

            // Two rows: item 1 as a plain row, and one composite for key "K" with no ToolItem of
            // its own. Its children come in ID order 2, 3 and point back to it, and the
            // make-to-order flag reaches only item 3.
            Assert.Equal(2, rows.Count);
            var composite = rows.Single(r => r.ToolItem == null);
            Assert.Equal(new long[] { 2, 3 }, composite.Items.Select(x => x.ToolItem.Item.ID));
            Assert.All(composite.Items, x => Assert.Same(composite, x.ParentGroup));
            Assert.True(composite.Items[1].MakeToOrder);
            Assert.False(rows.Single(r => r.ToolItem != null).MakeToOrder);
        }

        [Fact]
        public void MarkedBulletBecomesTheLinkAndColumnsOfTheOtherUnitSystemAreCalculated()
        {
            // Metric units on the Name property are what lets a switch to Imperial produce
            // converted columns.
            var metric = Fake.Create<ITypedPropertyExt>(new() { ["TypedProperty"] = Fake.Create<ITypedProperty>(new() { ["Units"] = Units.Metric }) });
            var page = LoadPage(new()
            {
                ["InformationBullets"] = new List<string> { "Steel", "See $#http://help.example#$ for more" },
                ["PropertiesExt"] = new Dictionary<PropId, ITypedPropertyExt> { [PropId.Name] = metric },
            });

            // The bullet carrying a $#…#$ marker leaves the list and is split into the text before
            // it, the link and the text after it.
            Assert.Equal(new[] { "Steel" }, page.InformationBullets);
            Assert.Equal(("See ", "http://help.example", " for more"), (page.HyperLinkStart, page.HyperLink, page.HyperLinkEnd));
            page.Unit = Units.Imperial;
            Assert.True(page.HasConvertedValues);
            page.Unit = Units.Metric;
            Assert.False(page.HasConvertedValues);
        }

        [Fact]
        public void SelectingAProductFindsPartsAndRejectsUnknownIds()
        {
            var page = LoadPage();

            // ID 3 is found although it sits inside the composite row; an ID absent from the
            // loaded items gives false.
            Assert.True(page.SelectProductInArtworkView(3));
            Assert.Equal("Part B", page.ItemToBeSelected.Name);
            Assert.False(page.SelectProductInArtworkView(99));
        }
    }
}
