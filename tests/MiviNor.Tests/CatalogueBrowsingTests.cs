using System;
using System.Collections.Generic;
using MiviNor.Client.Services.Compatibility;
using MiviNor.Client.Services.Remote;
using MiviNor.Client.Services.RemoteWrapper;
using MiviNor.Common.DrateDex;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using Xunit;

namespace MiviNor.Tests
{
    /// <summary>
    /// The catalogue as a person browses it: the product tree, a product family's product table and the quick search.
    /// </summary>
    [Collection("WebServices")]
    public class CatalogueBrowsingTests
    {
        [Fact]
        public void TreeLeadsToTheProductTableAndQuickSearchFindsProductsThroughTheHost()
        {
            using var host = new Host();
            var screens = host.SignedIn(
                "choose listView 0", "wait 5", "screen",
                "choose GridView 0", "wait 5", "screen",
                "choose GridView 0", "wait 5", "screen",
                "choose SidebarHandle 1", "wait 5", "screen",
                "type FiltersQuickSearchItem_Value 1200", "tap FiltersQuickSearchButton", "wait 6", "screen",
                "choose taskbarList 3", "wait 2", "choose taskbarSubmenu 2", "wait 3",
                "type quickSearchText zzz-nothing", "tap quickSearchButton", "wait 4", "screen",
                "type quickSearchText end mill", "tap quickSearchButton", "wait 4", "screen");

            // The brand's root: its families with the count of items under each.
            Assert.Contains("[treeViewTitle] TextView \"Milling\"", screens);
            Assert.Contains("[treeViewTitle] TextView \"Drilling\"", screens);
            // Milling's product families.
            Assert.Contains("[treeViewTitle] TextView \"Solid end mills\"", screens);
            Assert.Contains("[treeViewTitle] TextView \"Face mills\"", screens);
            // The product view of the solid end mills: a column per property they carry, a row per item.
            Assert.Contains("[Title] TextView \"Solid end mills\"", screens);
            Assert.Contains("[HeaderText] TextView \"NominalDiameter\"", screens);
            Assert.Contains("TextView \"12\"", screens);
            // The Filters tab: the filters the server offers for the family, grouped; the tab's quick search narrows the table to one item.
            Assert.Contains("[textView1] TextView \"Dimensions\"", screens);
            Assert.Contains("[filterName] TextView \"NominalDiameter\"", screens);
            var narrowed = screens.Substring(screens.IndexOf("> tap FiltersQuickSearchButton"));
            narrowed = narrowed.Substring(0, narrowed.IndexOf("> choose taskbarList"));
            Assert.Contains("TextView \"12\"", narrowed);
            Assert.DoesNotContain("TextView \"6\"", narrowed);
            // A search text that matches nothing, then one that matches a family and its three end mills.
            Assert.Contains("CheckedTextView \"0 results for \"zzz-nothing\"\"", screens);
            Assert.Contains("CheckedTextView \"4 results for \"end mill\"\"", screens);
            Assert.Contains("[quickSearchItemOrderNumberText] TextView \"IX-EM-1000-4\"", screens);
        }

        [Fact]
        public void AddingOrUpdatingAFilterSelectsItAndWithoutAnAssemblyAppliesNothing()
        {
            var filter = new FilterDecimalMultiSelectableViewModel(new FilterDecimalMultiSelectable("NominalDiameter", new List<string> { "=" }, null, false,
                PropId.NominalDiameter, 6, 12, new List<decimal?>(), Units.Metric, null, false, false));
            // No session, so no current assembly: the filter is selected, nothing is applied and no filters are read.
            var tab = new FilterSelectionViewModel(new ApplicationContext(MiviNor.Common.Core.ApplicationObjectsProvider.Instance), null);

            tab.AddOrUpdateFilterCommand.Execute(filter);

            Assert.True(filter.Filter.IsSelected);
            Assert.Null(tab.Filters);
        }

        [Fact]
        public void BlankQuickSearchTextAsksTheServerNothing()
        {
            // No server listens on port 9 (discard): a request would fail, so null means none was sent.
            var settings = new QueryContextWrapper(new QueryContext(new List<Brand> { Brand.Ixrivik }));
            var products = new ToolProductServiceClientWrapper(null, new MiviNorClient(settings, new List<Uri> { new Uri("http://127.0.0.1:9/WebServices") }));

            Assert.Null(products.QuickSearch("   ", settings));
            Assert.Null(products.QuickSearch("", settings));
        }
    }
}
