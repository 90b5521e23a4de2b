using System;
using System.Collections.Generic;
using System.Linq;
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
        /// <summary>The app through the host, in a collection of its own (see AssemblyInfo.cs).</summary>
        public class ThroughTheHost
        {
            [HostFact]
            public void TreeLeadsToTheProductTableAndQuickSearchFindsProductsThroughTheHost()
            {
                using var host = new Host();
                var screens = host.SignedIn(
                    "choose listView 0", "wait 5", "screen",
                    "choose GridView 0", "wait 5", "screen",
                    "choose GridView 0", "wait 5", "screen",
                    "tap SpreadSheetViewRowText 1", "wait 3", "tap MenuElement 1", "wait 8", "screen", "tap android:button_1", "wait 2",
                    "choose SidebarHandle 2", "wait 4", "screen",
                    "tap downloadDocumentsLayout", "wait 6", "tap technicalInformationList.0", "wait 6", "tap main_taskManagerButton", "wait 2", "back", "wait 2",
                    "choose SidebarHandle 1", "wait 5", "screen",
                    "tap filterNumericValue1", "wait 3", "choose dropdownlist 0", "choose dropdownlist 2", "tap b_dd_apply", "wait 6", "screen",
                    // The diameter's operator set to "≤" (which closes the panel), then 10 picked as its value.
                    "choose SidebarHandle 1", "wait 5", "choose filterNumericValue3 1", "wait 3", "choose SidebarHandle 1", "wait 4",
                    "tap filterNumericValue1", "wait 2", "choose dropdownlist 1", "wait 4",
                    "choose SidebarHandle 1", "wait 5", "type FiltersQuickSearchItem_Value 1000", "tap FiltersQuickSearchButton", "wait 6", "screen",
                    "choose taskbarList 3", "wait 2", "choose taskbarSubmenu 2", "wait 3",
                    "type quickSearchText zzz-nothing", "tap quickSearchButton", "wait 4", "screen",
                    "type quickSearchText end mill", "tap quickSearchButton", "wait 4", "screen",
                    "choose quickSearchResultList 0", "wait 5", "back", "wait 2",
                    "choose quickSearchResultList 2", "wait 5", "choose SidebarHandle 2", "wait 3", "tap SpreadSheetViewRowText 0", "wait 3");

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
                // The 10 mm mill's availability: the brand checks it at its warehouses, a column each.
                var availability = screens.Substring(screens.IndexOf("> tap MenuElement 1"));
                availability = availability.Substring(0, availability.IndexOf("> tap android:button_1"));
                Assert.Contains("-- dialog AlertDialog \"Availability header\"", availability);
                Assert.Contains("[HeaderText] TextView \"Hamburg\"", availability);
                Assert.Contains("[HeaderText] TextView \"Dallas\"", availability);
                Assert.Contains("#0 TextView \"IX-EM-1000-4\"\n  #1 LinearLayout\n    [android:text1] TextView \"Global availability not available\"\n  #2 LinearLayout\n    [android:text1] TextView \"Global availability available\"", availability);
                // The Information tab: the documents of the selected 10 mm mill, each with its default icon, and the download of them all.
                var documents = screens.Substring(screens.IndexOf("> choose SidebarHandle 2"));
                documents = documents.Substring(0, documents.IndexOf("> choose SidebarHandle 1"));
                Assert.Contains("[technicalInformationList] ListView (2 items)\n    #0 LinearLayout tag \"0\"\n      TextView \"Data sheet (IX-EM-1000-4.pdf)\"\n    #1 LinearLayout tag \"1\"\n      TextView \"3D model (IX-EM-1000-4.stp)\"", documents);
                Assert.Contains("[downloadText] TextView \"Download all\"", documents);
                // "Download all": both documents come as one zip; a tap on the data sheet, that one as it is. The task manager lists both, the last first.
                var downloaded = documents.Substring(documents.IndexOf("> tap main_taskManagerButton"));
                Assert.Contains("[ListView] MvxListView (2 items)\n    #0 MvxListItemView\n      TextView \"IX-EM-1000-4.pdf\"\n      TextView \"Model Data sheet for Document downloaded successfully.\"\n"
                    + "    #1 MvxListItemView\n      TextView \"Additional documents.zip\"\n      TextView \"Model Additional documents.zip for Document downloaded successfully.\"", downloaded);
                // The Filters tab: the filters the server offers for the family, grouped; two diameters picked in its drop-down
                // narrow the table to those mills, "≤ 10" to the 6 mm and 10 mm mills, and the tab's quick search then to one item.
                Assert.Contains("[textView1] TextView \"Dimensions\"", screens);
                Assert.Contains("[filterName] TextView \"NominalDiameter\"", screens);
                var picked = screens.Substring(screens.IndexOf("> tap filterNumericValue1"));
                Assert.Contains("[dropdownlist] ListView (3 items)", picked);
                picked = picked.Substring(picked.IndexOf("> tap b_dd_apply"));
                picked = picked.Substring(0, picked.IndexOf("> choose SidebarHandle 1"));
                Assert.Contains("TextView \"IX-EM-0600-4\"", picked);
                Assert.Contains("TextView \"IX-EM-1200-3\"", picked);
                Assert.DoesNotContain("IX-EM-1000-4", picked);
                var atMost = screens.Substring(screens.IndexOf("> wait", screens.IndexOf("> choose dropdownlist 1")));
                atMost = atMost.Substring(0, atMost.IndexOf("> choose SidebarHandle 1"));
                Assert.Contains("TextView \"IX-EM-0600-4\"", atMost);
                Assert.Contains("TextView \"IX-EM-1000-4\"", atMost);
                Assert.DoesNotContain("IX-EM-1200-3", atMost);
                // The panel, opened again, shows the operator and its value.
                var reopened = screens.Substring(screens.IndexOf("> type FiltersQuickSearchItem_Value"));
                Assert.Contains("[filterNumericValue3] Spinner (4 items, #1 chosen)\n        [android:text1] TextView \"≤\"\n      [filterNumericValue1] DropDownList (1 items, #0 chosen)\n        [android:text1] TextView \"10.00\"",
                    reopened.Substring(0, reopened.IndexOf("> tap FiltersQuickSearchButton")));
                var narrowed = screens.Substring(screens.IndexOf("> tap FiltersQuickSearchButton"));
                narrowed = narrowed.Substring(0, narrowed.IndexOf("> choose taskbarList"));
                Assert.Contains("TextView \"10\"", narrowed);
                Assert.DoesNotContain("TextView \"6\"", narrowed);
                // A search text that matches nothing, then one that matches a family and its three end mills.
                Assert.Contains("CheckedTextView \"0 results for \"zzz-nothing\"\"", screens);
                Assert.Contains("CheckedTextView \"4 results for \"end mill\"\"", screens);
                Assert.Contains("[quickSearchItemOrderNumberText] TextView \"IX-EM-1000-4\"", screens);
                // The family found opens its product table.
                var family = screens.Substring(screens.IndexOf("> choose quickSearchResultList 0"));
                family = family.Substring(0, family.IndexOf("> back"));
                Assert.Contains("[Title] TextView \"Solid end mills\"", family);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"Solid end mill 12 mm, 3 flutes\"", family);
                // The 10 mm mill found opens that table with it selected: the Information tab lists its documents,
                // and follows the selection to the 6 mm mill, which has none.
                var product = screens.Substring(screens.LastIndexOf("> choose SidebarHandle 2"));
                var reselected = product.Substring(product.IndexOf("> tap SpreadSheetViewRowText 0"));
                Assert.Contains("[technicalInformationList] ListView (2 items)\n    #0 LinearLayout tag \"0\"\n      TextView \"Data sheet (IX-EM-1000-4.pdf)\"", product.Substring(0, product.Length - reselected.Length));
                Assert.Contains("[technicalInformationList] ListView (0 items)", reselected);
            }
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
        public void AMultiSelectDiameterFilterAsksForItsPickedValuesUnderEqualityAndForItsValueUnderAComparison()
        {
            var values = new System.ComponentModel.BindingList<MiviNor.Interface.ISelectableObject<MiviNor.Interface.IObjectDisplayInfo<decimal>>>(new List<decimal> { 6, 10, 12 }
                .Select(v => (MiviNor.Interface.ISelectableObject<MiviNor.Interface.IObjectDisplayInfo<decimal>>)new SelectableObject<MiviNor.Interface.IObjectDisplayInfo<decimal>>(
                    new ObjectDisplayInfo<decimal>(v, null, 0, 1, "{0}"), v != 10)).ToList());
            // The operators as the filter factory gives a multi-select filter: symbols, not names.
            var filter = new FilterDecimalMultiSelectable("NominalDiameter", new List<string> { "=", "<=", ">=", "between" }, "=", false,
                PropId.NominalDiameter, 6, 12, new List<decimal?> { 6 }, Units.Metric, values, false, true);

            Assert.Equal("[70] in (6, 12)", filter.ToString());

            filter.SetOperator("<=");
            filter.Value = 10;
            Assert.Equal("[70] <= 10", filter.ToString().Trim());
        }

        private class FilterDropDown : MiviNor.UI.Droid.Infrastructure.DropDownListFiltersAdapter<decimal>
        {
            public void Pick(MiviNor.Interface.ISelectableObject<MiviNor.Interface.IObjectDisplayInfo<decimal>> item) => SetItemSelected(item, true);
        }

        [Fact]
        public void AValuePickedInAGroupOfASingleChoiceFilterStaysPicked()
        {
            MiviNor.Interface.ISelectableObject<MiviNor.Interface.IObjectDisplayInfo<decimal>> Value(decimal v, MiviNor.Interface.ISelectableObject<MiviNor.Interface.IObjectDisplayInfo<decimal>> group = null) =>
                new SelectableObject<MiviNor.Interface.IObjectDisplayInfo<decimal>>(new ObjectDisplayInfo<decimal>(v, null, 0, 1, "{0}"), false, group);
            var group = Value(0);
            var six = Value(6, group);
            group.SubGroups.Add(six);
            var dropDown = new FilterDropDown { AllValues = new() { group, Value(12) } };

            dropDown.Pick(six);

            Assert.True(six.IsSelected);
            Assert.Same(six, dropDown.SelectedValue);
        }

        [Fact]
        public void AMultiSelectFilterGivesTheValuesPickedNowEachOnce()
        {
            var values = new List<decimal> { 6, 10, 12 }.Select(v => (MiviNor.Interface.ISelectableObject<MiviNor.Interface.IObjectDisplayInfo<decimal>>)
                new SelectableObject<MiviNor.Interface.IObjectDisplayInfo<decimal>>(new ObjectDisplayInfo<decimal>(v, null, 0, 1, "{0}"), v == 6)).ToList();
            // 6 was picked when the panel showed the filter; then 6 is unpicked and 10 picked.
            var dropDown = new FilterDropDown { SupportsMultiselect = true, InitialSelectedValues = new() { values[0] }, AllValues = values };

            values[0].IsSelected = false;
            dropDown.Pick(values[1]);

            Assert.Equal(new[] { values[1] }, dropDown.GetSelectedValues());
        }

        [Fact]
        public void AFilterDropsOnlyOnceItsValuesAreInAndSurvivesValuesThatFailToLoad()
        {
            Android.Runtime.StandInDevice.BecomeUiThread();
            Android.Content.Res.ResourceRegistry.ResourceDirectory ??= System.IO.Path.GetFullPath(System.IO.Path.Combine(AppContext.BaseDirectory, "../../../../../src/MiviNor.UI.Droid/Resources"));
            var app = new MiviNor.UI.Droid.MainApplication();
            app.OnCreate();
            var provider = MiviNor.Common.Core.ApplicationObjectsProvider.Instance;
            var dispatcher = provider.Get<MiviNor.Client.Infrastructure.Controllers.IDispatcherContext>();
            // The app's dispatcher, as Setup registers it: the values are assigned on the UI thread, which the test pumps.
            provider.Set<MiviNor.Client.Infrastructure.Controllers.IDispatcherContext>(new MiviNor.UI.Droid.AndroidDispatcherContext());
            try
            {
                var loading = new System.Threading.Tasks.TaskCompletionSource<List<MiviNor.Interface.ISelectableObject<MiviNor.Interface.IObjectDisplayInfo<decimal>>>>();
                var dropDown = new FilterDropDown { ValuesLazyTask = new(() => loading.Task) };
                // The spinner counts the rows, which starts the loading; the drop sizes its list before the values are in.
                Assert.Equal(0, dropDown.Count);
                Assert.Equal(int.MinValue, dropDown.GetDesiredSize(new Android.Widget.ListView(app)).Width);
                var dropped = new System.Threading.Tasks.TaskCompletionSource<bool>();
                dropDown.LoadAndRun(_ => dropped.SetResult(true));
                Assert.False(dropped.Task.Wait(200));

                loading.SetResult(new() { new SelectableObject<MiviNor.Interface.IObjectDisplayInfo<decimal>>(new ObjectDisplayInfo<decimal>(6, null, 0, 1, "{0}"), false) });
                Assert.True(dropped.Task.Wait(5000));
                Android.Runtime.StandInDevice.PumpUntilIdle();
                Assert.Equal(1, dropDown.Count);

                // Values that fail to load leave the list empty instead of failing on the UI thread.
                var failing = new FilterDropDown { ValuesLazyTask = new(() => System.Threading.Tasks.Task.FromException<List<MiviNor.Interface.ISelectableObject<MiviNor.Interface.IObjectDisplayInfo<decimal>>>>(new TimeoutException())) };
                Assert.Equal(0, failing.Count);
                var failed = new System.Threading.Tasks.TaskCompletionSource<bool>();
                failing.LoadAndRun(_ => failed.SetResult(true));
                Assert.True(failed.Task.Wait(5000));
                Android.Runtime.StandInDevice.PumpUntilIdle();
                Assert.Equal(0, failing.Count);
            }
            finally
            {
                provider.Set<MiviNor.Client.Infrastructure.Controllers.IDispatcherContext>(dispatcher);
            }
        }

        [Fact]
        public void TheDocumentsTabListsTheSelectedItemsDocumentsOnceAndOnlyWhenSelected()
        {
            MiviNor.DataContractsInterface.IAdditionalDocument Document(long item, string path, string description) =>
                new MiviNor.DataContracts.AdditionalDocument { ObjectId = item, BrandId = (short)Brand.Ixrivik, DocVirtualPathName = path, Description = description, IconVirtualPathName = "pdf.png", IsDefaultIcon = true };
            var tab = new MiviNor.Client.Infrastructure.View_Models.Workbench.SidePanelDocumentsTabViewModel(new ApplicationContext(new MiviNor.Common.Core.ApplicationObjectsProvider()),
                new List<MiviNor.DataContractsInterface.IAdditionalDocument> { Document(110002, "a.pdf", "Data sheet"), Document(110002, "a.pdf", "Data sheet"), Document(110001, "b.pdf", null) });

            tab.ShowDocsByObjectIds(new[] { 110002L });
            // Not the selected tab: the badge counts the item's documents, the list waits.
            Assert.Equal("2", tab.Badge);
            Assert.Null(tab.DocumentItems);

            tab.IsSelected = true;
            tab.RefreshDocs();
            var document = Assert.Single(tab.DocumentItems);
            Assert.Equal("Data sheet (a.pdf)", document.DisplayText);
            // A default icon is MiviNor's, not the item's brand's.
            Assert.Equal(Brand.MiviNor, document.BrandedImage.Brand);
        }

        private class PlainPanel : MiviNor.CommonMobile.Presenters.ProductView.ISidePanelTabMobileViewModel
        {
            public string Title => "Panel";
            public string Icon => null;
            public string Badge => null;
        }

        [Fact]
        public void TheSidePanelShowsOneTabHeadPerPanelOfItsLatestModel()
        {
            Android.Content.Res.ResourceRegistry.ResourceDirectory ??= System.IO.Path.GetFullPath(System.IO.Path.Combine(AppContext.BaseDirectory, "../../../../../src/MiviNor.UI.Droid/Resources"));
            var app = new MiviNor.UI.Droid.MainApplication();
            app.OnCreate();
            MiviNor.CommonMobile.Presenters.ProductView.SidePanelContainerModel Model(int panels) => new() { Panels = new(Enumerable.Range(0, panels).Select(_ => (MiviNor.CommonMobile.Presenters.ProductView.ISidePanelTabMobileViewModel)new PlainPanel())) };
            var sidebar = new MiviNor.UI.Droid.Infrastructure.SidebarLayout(app) { Model = Model(2) };

            // A panel of a kind with no content of its own, then a model with one panel in place of two.
            sidebar.Model = Model(1);

            // The handle: its arrow, then one tab head per panel.
            Assert.Equal(2, ((Android.Views.ViewGroup)sidebar.GetChildAt(1)).ChildCount);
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
