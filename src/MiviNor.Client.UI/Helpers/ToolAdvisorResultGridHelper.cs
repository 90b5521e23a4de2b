/*
 * Lets a RadTreeListView be given an IRankingViewModel through the attached property "Columns",
 * and rebuilds the grid's columns each time a non-null model is set. Fixed columns come first,
 * some of them only for certain models, brandings or sessions. After them comes one column for
 * each entry in the model's property-name dictionary. Cell templates are found by key in the tree
 * list view's resources, so those keys must be reachable from the view when the property is set.
 * Whether the status column appears depends on whether any ranked tool item is new.
 */
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Common;
using MiviNor.Interface;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace MiviNor.Client.UI.Helpers
{
    // Inside the namespace, so that it is found before the namespace MiviNor.Client.UI.Resources.
    using Resources = MiviNor.Common.ClientLocalizableResources;

    public class ToolAdvisorResultGridHelper
    {
        /// <summary>
        /// Runs on every change of the attached value. A null value or a target that is not a
        /// RadTreeListView does nothing, so clearing the property keeps the columns built last
        /// time.
        /// </summary>
        private static void OnColumnsChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RadTreeListView treeListView && e.NewValue != null)
            {
                // The property is registered with type IRankingViewModel, so WPF rejects values of
                // other types and this cast cannot fail.
                var dataViewModel = (IRankingViewModel)e.NewValue;

                CreateResultGrid(treeListView, dataViewModel);
            }
        }

        public static readonly DependencyProperty ColumnsProperty =
            DependencyProperty.RegisterAttached
            (
                "Columns",
                typeof(IRankingViewModel),
                typeof(ToolAdvisorResultGridHelper),
                new FrameworkPropertyMetadata
                (
                    OnColumnsChangedCallback
                )
            );

        public static IRankingViewModel GetColumns(DependencyObject obj)
        {
            return (IRankingViewModel)obj.GetValue(ColumnsProperty);
        }

        public static void SetColumns(DependencyObject obj, IRankingViewModel value)
        {
            obj.SetValue(ColumnsProperty, value);
        }

        /// <summary>
        /// Long parameter names wrap inside a box at most 90 wide and 45 high, and anything past
        /// that is cut with an ellipsis, so header rows stay small.
        /// </summary>
        private static TextBlock CreateAdvisorColumnHeaderTextBlock(string text)
        {
            // for this we could add someproperties to the style of the textblock but I did not find any way to do it.
            return new TextBlock()
            {
                Text = text,
                TextTrimming = TextTrimming.CharacterEllipsis,
                MaxWidth = 90,
                MaxHeight = 45,
                TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(3, 3, 3, 3)
            };
        }

        /// <summary>
        /// Columns appear in the order they are added here. Any FindResource call throws if its key
        /// cannot be resolved from the tree list view.
        /// </summary>
        private static void CreateResultGrid
        (
            RadTreeListView treeListView,
            IRankingViewModel dataViewModel
        )
        {
            var dataProperties = dataViewModel.PropertyNames;
            var visibility = dataViewModel.VisibilityProperties;
            // Removing the old columns first keeps a second assignment of the property from adding
            // a second set of columns.
            treeListView.Columns.Clear();

            if (dataViewModel is PreAssembliesDataViewModel)
            {
                // Only pre-assembly results get a leading selection column, with no binding and
                // only a template.
                var selectionColumn = new AdvancedRadTreeListViewDataColumn
                {
                    Width = GridViewLength.Auto,
                    IsResizable = false,
                    CellTemplate = (DataTemplate)treeListView.FindResource("resultSelectionDataTemplate")
                };

                treeListView.Columns.Add(selectionColumn);
            }

            // Add a rank column because here the order of the items is the rank
            var rankColumn = new AdvancedRadTreeListViewDataColumn
            {
                Width = GridViewLength.Auto,
                Header = Resources.Resource.Rank,
                IsVisible = true,
                IsResizable = false,
                DataMemberBinding = new System.Windows.Data.Binding(nameof(ResultItemViewModel.ItemIndex))
            };

            treeListView.Columns.Add(rankColumn);

            // If the model is neither type, rankedToolItems stays null below and the status column
            // is left out.
            var toolItemsByRankDataViewModel = dataViewModel as ToolItemsByRankViewModel;
            var preAssembliesViewModel = dataViewModel as PreAssembliesDataViewModel;

            // The result list helper can work and show two types of results:
            // Ranked tool items for a machining element.
            // A list of simple assemblies (eg. Boring system + Boring tool + inserts).
            // Because both models have a similar data view model with exactly the same properties we could show both in the same table.
            IEnumerable<ResultItemViewModel> rankedToolItems = null;

            if (toolItemsByRankDataViewModel != null)
            {
                rankedToolItems = toolItemsByRankDataViewModel.RankedToolItems;
            }
            else if (preAssembliesViewModel != null)
            {
                // Flattens the tool items of every pre-assembly into one sequence so the status
                // check covers each component. The sequence is lazy and is only walked by
                // IsStatusColumnVisible.
                rankedToolItems = preAssembliesViewModel.PreAssemblies.SelectMany(p => p.ResultToolItems);
            }
            
            // Only show Availability column for the specific customers. 
            if (dataViewModel.ClientBrandingInfo.CanCheckAvailability)
            {
                var availabilityColumn = new AdvancedRadTreeListViewDataColumn
                {
                    Header = Resources.Resource.AvailabilityHeader,
                    CellTemplate = (DataTemplate)treeListView.FindResource("AdvisorShowGlobalAvailabilityDataTemplate"),
                    IsSortable = false,
                    DataMemberBinding = new System.Windows.Data.Binding(nameof(ResultItemViewModel.ShowGlobalAvailability))
                };

                treeListView.Columns.Add(availabilityColumn);
            }

            // Both conditions must hold: the branding allows new-tool display, and at least one
            // ranked item is new.
            if (dataViewModel.ClientBrandingInfo.CanShowNewTools && IsStatusColumnVisible(rankedToolItems))
            {
                var newItemColumn = new AdvancedRadTreeListViewDataColumn
                {
                    Header = Resources.Resource.Status,
                    CellTemplate = (DataTemplate)treeListView.FindResource("ToolItemStatusDataTemplate"),
                    IsSortable = false,
                    DataMemberBinding = new System.Windows.Data.Binding(nameof(ResultItemViewModel.StatusFilter))
                };

                treeListView.Columns.Add(newItemColumn);
            }

            // Add the image column
            var imageColumn = new AdvancedRadTreeListViewDataColumn
            {
                Width = GridViewLength.Auto,
                Header = Resources.Resource.Image,
                IsResizable = false,
                CellTemplate = (DataTemplate)treeListView.FindResource("resultImageDataTemplate")
            };

            treeListView.Columns.Add(imageColumn);

            // Add the MyTools column
            if (!ApplicationObjectsProvider.Instance.Get<ISession>().Info.User.IsGuest &&
                ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>().IsMyToolsLibraryFeatureEnabled)
            {
                // Added only when the session user is not a guest and the configuration enables
                // the MyTools library. Both values are read again on every rebuild.
                var myToolsColumn = new AdvancedRadTreeListViewDataColumn
                {
                    Width = GridViewLength.Auto,
                    Header = Resources.Resource.MyToolsLibraryCaption,
                    IsResizable = false,
                    CellTemplate = (DataTemplate)treeListView.FindResource("resultMyToolsDataTemplate"),
                    DataMemberBinding = new System.Windows.Data.Binding(nameof(ResultItemViewModel.MyToolsFilter))
                };

                treeListView.Columns.Add(myToolsColumn);
            }

            var detailsColumn = new AdvancedRadTreeListViewDataColumn
            {
                Width = GridViewLength.Auto,
                Header = Resources.Resource.Details,
                IsResizable = false,
                CellTemplate = (DataTemplate)treeListView.FindResource("resultDetailsDataTemplate")
            };

            treeListView.Columns.Add(detailsColumn);

            // Add columns for all kind of available parameters
            foreach (var propertyName in dataProperties.Keys)
            {
                // A "Details" entry is skipped because the fixed details column above already
                // covers it, and a second column would duplicate it.
                if (propertyName == "Details")
                {
                    continue;
                }

                var textBlock = CreateAdvisorColumnHeaderTextBlock(dataProperties[propertyName]);


                // A property missing from VisibilityProperties is created hidden. For example, a
                // key present in PropertyNames but absent from the visibility dictionary gives
                // IsVisible false, while an entry mapped to true shows the column.
                var isVisible = false;

                if (visibility.ContainsKey(propertyName))
                {
                    isVisible = visibility[propertyName];
                }

                // The dictionary key is the binding path into each row item, and the dictionary
                // value is only the header text. So a key that does not match a property of the
                // row item gives an empty column.
                var column = new AdvancedRadTreeListViewDataColumn
                {
                    Width = GridViewLength.Auto,
                    Header = textBlock,
                    IsResizable = true,
                    IsVisible = isVisible,
                    DataMemberBinding = new System.Windows.Data.Binding(propertyName)
                };

                treeListView.Columns.Add(column);

                // In case the column contains a specific column descriptor template
                if (propertyName == nameof(ResultItemViewModel.OrderNumber))
                {
                    // The customer part number column is placed directly after the OrderNumber
                    // column. It has no DataMemberBinding and no IsVisible setting, so its content
                    // comes only from its template and it keeps the column's default visibility.
                    var textBlockCustomerPartNr = CreateAdvisorColumnHeaderTextBlock(Resources.Resource.CustomerPartNumber);

                    var columnCustomerPartNumber = new AdvancedRadTreeListViewDataColumn
                    {
                        Width = GridViewLength.Auto,
                        Header = textBlockCustomerPartNr,
                        CellTemplate = (DataTemplate)treeListView.FindResource("CustomerPartNumberDataTemplate")
                    };

                    treeListView.Columns.Add(columnCustomerPartNumber);
                }
            }
        }

        /// <summary>
        /// Returns false for a null or empty sequence. Otherwise it returns true as soon as one
        /// item with a tool item reports IsNew.
        /// </summary>
        private static bool IsStatusColumnVisible(IEnumerable<ResultItemViewModel> rankedItems)
        {
            if (rankedItems == null)
            {
                return false;
            }

            // Items whose ToolItem is null are filtered out before IsNew is called on them. Any
            // stops at the first match, so the rest of the sequence is not enumerated.
            return rankedItems.Where(item => item.ToolItem != null).Any(item => item.ToolItem.IsNew());
        }
    }
}
