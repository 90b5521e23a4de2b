/*
 * Turns a list of KeyValueModel objects into the columns and tree-shaped rows of a Telerik
 * RadTreeListView whenever the attached Items property changes. The change callback calls
 * InitializeRadTreeListView. That method works out the column keys, then builds the columns and
 * their styles, and only then builds the rows, recursing through AddChildren for nested items.
 * Each row is an ExpandoObject dictionary whose keys are the normalized column names that the
 * column bindings point at. The static fields HasAnyChildren, _preferredItemColumn and
 * _emptyHeaderColumn are set while columns are built and changed while rows are built, so that
 * order must hold. The attached ClientBrandingInfo value decides most optional columns, templates
 * and sorting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Artwork;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using System.Data;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// This class is part of the Artwork View DataBinding
    /// </summary>
    public class KeyValueListToRadTreeListViewSourceHelper
    {
        /// <summary>
        /// Only Items registers a change callback; setting any of the other attached properties
        /// alone does not rebuild the grid.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.RegisterAttached("Items", typeof (List<KeyValueModel>), typeof (KeyValueListToRadTreeListViewSourceHelper), new FrameworkPropertyMetadata(OnItemsChangedCallback));
        public static readonly DependencyProperty CanUserSortProperty = DependencyProperty.RegisterAttached("CanUserSort", typeof (bool), typeof (KeyValueListToRadTreeListViewSourceHelper));
        public static readonly DependencyProperty InitializeSelectedItemProperty = DependencyProperty.RegisterAttached("InitializeSelectedItem", typeof(bool), typeof(KeyValueListToRadTreeListViewSourceHelper));
        public static readonly DependencyProperty OwnerProperty = DependencyProperty.RegisterAttached("Owner", typeof(string), typeof(KeyValueListToRadTreeListViewSourceHelper));
        public static readonly DependencyProperty SupportsDistinctValuesLoadingProperty = DependencyProperty.RegisterAttached("SupportsDistinctValuesLoading",typeof(bool), typeof(KeyValueListToRadTreeListViewSourceHelper));
        public static readonly DependencyProperty IsFilteringAllowedProperty = DependencyProperty.RegisterAttached("IsFilteringAllowed", typeof(bool), typeof(KeyValueListToRadTreeListViewSourceHelper));
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.RegisterAttached("ViewModel", typeof(NotifyObject), typeof(KeyValueListToRadTreeListViewSourceHelper), null);
        public static readonly DependencyProperty LoadOnDemandProperty = DependencyProperty.RegisterAttached("LoadOnDemand", typeof(bool), typeof(KeyValueListToRadTreeListViewSourceHelper));
        public static readonly DependencyProperty ClientBrandingInfoProperty = DependencyProperty.RegisterAttached("ClientBrandingInfo", typeof(ClientBrandingItem), typeof(KeyValueListToRadTreeListViewSourceHelper));

        // Const for Column Name
        private const string CatalogNumberColumnName = "catalognumber";
        /// <summary>
        /// These characters are stripped from column names because '.' and '/' have their own
        /// meaning inside a WPF binding path, and the names are used directly as binding paths into
        /// the row dictionaries.
        /// </summary>
        public static char[] InvalidColumnCharacters = new[] { '.', '/' };
        private const string PreferredToolInfoKey = "PreferredToolInfo";
        private const string IsMakeToOrder = "IsMakeToOrder";
        private const string SourceBrandImageName = "SourceBrandImageName";

        /// <summary>
        /// This static column is created while columns are built and only made visible later, when
        /// HandlePreferredTool finds a preferred row. It holds the column of the most recently
        /// built grid.
        /// </summary>
        private static GridViewDataColumn _preferredItemColumn;
        /// <summary>
        /// This static column starts hidden and is shown by SetupEmptyHeaderColumnData when a row
        /// has a tool library type or is make-to-order. Like the field above, it refers to the last
        /// grid built.
        /// </summary>
        private static GridViewDataColumn _emptyHeaderColumn;
        /// <summary> ViewModel
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static NotifyObject GetViewModel(DependencyObject obj)
        {
            return (NotifyObject)obj.GetValue(ViewModelProperty);
        }
        /// <summary>
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetViewModel(DependencyObject obj, NotifyObject value)
        {
            obj.SetValue(ViewModelProperty, value);
        }
        /// <summary> Items
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static List<KeyValueModel> GetItems(DependencyObject obj)
        {
            return (List<KeyValueModel>)obj.GetValue(ItemsProperty);
        }
        /// <summary>
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetItems(DependencyObject obj, List<KeyValueModel> value)
        {
            obj.SetValue(ItemsProperty, value);
        }
        /// <summary> CanUserSort
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool GetCanUserSort(DependencyObject obj)
        {
            return (bool)obj.GetValue(CanUserSortProperty);
        }
        /// <summary>
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetCanUserSort(DependencyObject obj, bool value)
        {
            obj.SetValue(CanUserSortProperty, value);
        }
        /// <summary> InitializeSelectedItem
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool GetInitializeSelectedItem(DependencyObject obj)
        {
            return (bool)obj.GetValue(InitializeSelectedItemProperty);
        }
        /// <summary>
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetInitializeSelectedItem(DependencyObject obj, bool value)
        {
            obj.SetValue(InitializeSelectedItemProperty, value);
        }

        /// <summary> Owner
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetOwner(DependencyObject obj)
        {
            return (string)obj.GetValue(OwnerProperty);
        }
        /// <summary>
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetOwner(DependencyObject obj, string value)
        {
            obj.SetValue(OwnerProperty, value);
        }

        /// <summary> SupportsDistinctValuesLoading
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool GetSupportsDistinctValuesLoading(DependencyObject obj)
        {
            return (bool)obj.GetValue(SupportsDistinctValuesLoadingProperty);
        }
        /// <summary>
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetSupportsDistinctValuesLoading(DependencyObject obj, bool value)
        {
            obj.SetValue(SupportsDistinctValuesLoadingProperty, value);
        }
        /// <summary> IsFilteringAllowed
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool GetIsFilteringAllowed(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFilteringAllowedProperty);
        }
        public static void SetIsFilteringAllowed(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFilteringAllowedProperty, value);
        }
        public static ClientBrandingItem GetClientBrandingInfo(DependencyObject obj)
        {
            return (ClientBrandingItem)obj.GetValue(ClientBrandingInfoProperty);
        }

        public static void SetClientBrandingInfo(DependencyObject obj, ClientBrandingItem value)
        {
            obj.SetValue(ClientBrandingInfoProperty, value);
        }

        /// <summary>
        /// This static flag is shared by every grid using this helper. InitializeRadTreeListView
        /// resets it, and AddChildren sets it once any node has at least one child item.
        /// </summary>
        public static bool HasAnyChildren { get; protected set; }

        /// <summary> OnItemsChangedCallback
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnItemsChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Non-RadTreeListView targets and null new values are ignored, so clearing Items
            // leaves the previous columns and rows in place.
            RadTreeListView listView = d as RadTreeListView;
            if (listView != null && e.NewValue != null)
            {
                var targetItems = (List<KeyValueModel>)e.NewValue;
                InitializeRadTreeListView(listView, targetItems);
            }

        }

        /// <summary> Method to set the ArtworkView grid object.
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static void InitializeRadTreeListView(RadTreeListView listView, List<KeyValueModel> targetItems)
        {
            // Nulls are dropped and a null list becomes an empty one, so the later steps never see
            // null entries.
            targetItems = targetItems == null ? new List<KeyValueModel>() : targetItems.Where(item => item != null).ToList();
            // A single row whose first property value equals the "please wait" text is treated as
            // a loading placeholder, and filtering is switched off for it.
            if (targetItems.Count == 1 && targetItems.First().ModelProperties.Any() && targetItems.First().ModelProperties.First().Value == Resource.PleaseWait)
            {
                listView.IsFilteringAllowed = false;
            }
            else
            {
                // When the attached flag is false, filtering is not switched off here, so the grid
                // keeps whatever value it had before.
                if (GetIsFilteringAllowed(listView))
                    listView.IsFilteringAllowed = true;
            }

            // The grid is rebuilt from scratch on every call. ItemsSource is detached before the
            // columns are cleared, and it is reassigned only after the new columns exist.
            HasAnyChildren = false;
            listView.ItemsSource = null;
            listView.Columns.Clear();

            // GetColumns fixes the key order, which becomes the column order and the fallback for
            // default sorting.
            var columns = GetColumns(targetItems);
            AddArtworkViewColumns(listView, targetItems, columns);
            AdjustColumnStyle(listView);
            // Building the rows also sets HasAnyChildren and may make the preferred and
            // empty-header columns visible. For that reason the check below must come after this
            // line.
            listView.ItemsSource = GetHierarchicalItems(listView, targetItems, columns);
            // With no nested rows anywhere, column 0 gets a style for a flat grid. Column 0 is the
            // checkbox column added first in AddArtworkViewColumns. An empty item list adds no
            // columns, which is why the count is checked.
            if (!HasAnyChildren && listView.Columns.Count > 0)
            {
                listView.Columns[0].CellStyle = (Style)listView.FindResource("FirstColummNoChildrenInWholeGridStyle");
            }

            if (GetInitializeSelectedItem(listView))
            {
                SetInitialSelection(listView);
            }
        }

        /// <summary>
        /// Walks rows depth-first and collects each distinct value found under the column's binding
        /// path. It uses List.Contains, so equality follows the values' Equals. Rows without the
        /// key add nothing but are still descended into.
        /// </summary>
        private static void AddDistinctValues(List<object> values, IEnumerable<object> rows, GridViewDataColumn column)
        {
            foreach (IDictionary<string, object> row in rows)
            {
                string path = column.DataMemberBinding.Path.Path;
                object value;
                if (row.TryGetValue(path, out value) && !values.Contains(value))
                {
                    values.Add(value);
                }

                if (row["Children"] != null)
                {
                    var children = (ObservableCollection<object>)row["Children"];
                    AddDistinctValues(values, children, column);
                }
            }
        }

        /// <summary> Prepare Columns for the RadGridView
        /// </summary>
        /// <returns></returns>
        private static void AddArtworkViewColumns(RadTreeListView listView, List<KeyValueModel> targetItems, List<PropId> columns)
        {
            // An empty list adds no columns at all, not even the checkbox column.
            if (targetItems != null && !targetItems.Any())
            {
                return;
            }

            // Becomes true at the first Grade key, so the Grade template is assigned only once.
            var isFirstColumn = false;
            ClientBrandingItem brandingItem = GetClientBrandingInfo(listView);

            // The property display names and tooltips come from the view model behind the grid's
            // DataContext, cast to ArtworkDataTransfer.
            IDictionary<PropId, string> propertyNames = (listView.DataContext as ArtworkDataTransfer).ViewModel.PropertyNames;
            IDictionary<PropId, string> propertyTooltips = (listView.DataContext as ArtworkDataTransfer).ViewModel.PropertyToolTips;

            // Holds the headers already used. Data columns are de-duplicated by header text rather
            // than by key, so two keys that share a header produce one column.
            HashSet<String> allColumns = new HashSet<string>();
            var checkboxColumn = new GridViewSelectColumn()
            {
                CellStyle = (Style)listView.FindResource("CheckboxCellStyle"),
                UniqueName = "MultiSelectCheckBoxColumn"
            };

            // The selection checkbox column is always added first and is the column 0 that
            // InitializeRadTreeListView may restyle.
            listView.Columns.Add(checkboxColumn);

            if (brandingItem.CanCheckAvailability)
            {
                // The preferred-item column is added hidden. HandlePreferredTool shows it later if
                // any row turns out to be preferred.
                _preferredItemColumn =
                    GridHelper.GetPreferredItemColumn(listView, brandingItem.Brand, brandingItem.PreferredItemLogoImageId, brandingItem.PreferredItemToolTip);
                _preferredItemColumn.IsVisible = false;
                listView.Columns.Add(_preferredItemColumn);
            }

            _emptyHeaderColumn = new GridViewDataColumn()
            {
                UniqueName = "ArtworkViewEmptyHeaderColumn",
                Header = string.Empty,
                IsVisible = false,
                IsSortable = false,
                CellTemplate = (DataTemplate)listView.FindResource("ArtworkViewEmptyHeaderColumnDataTemplate")
            };

            listView.Columns.Add(_emptyHeaderColumn);
            // Reserving the empty header means a property whose header resolves to an empty string
            // never gets its own data column.
            allColumns.Add(_emptyHeaderColumn.Header.ToString());

            // The status column is added only when the branding allows new tools and at least one
            // top-level tool item is new, has a new child or is a best fit.
            if (brandingItem.CanShowNewTools && ShowStatusColumn(targetItems))
            {
                var statusColumn = new GridViewDataColumn
                {
                    Header = Resource.Status,
                    CellTemplate = (DataTemplate)listView.FindResource("ToolItemStatusDataTemplate"),
                    IsSortable = false
                };
                listView.Columns.Add(statusColumn);
                // The status header is reserved the same way, so a property showing the same
                // localized header text is skipped.
                allColumns.Add(statusColumn.Header.ToString());
            }

            foreach (PropId key in columns)
            {
                // Catalog properties all resolve to the branding's catalog header. Only the first
                // catalog key in the column list creates a column, and later ones fail the check
                // below.
                var normalizedColumnHeader = GetNormalizedColumnHeader(key, GetClientBrandingInfo(listView), propertyNames);
                if (!allColumns.Contains(normalizedColumnHeader))
                {
                    allColumns.Add(normalizedColumnHeader);
                    // Tooltips are shown only when the branding enables callout tooltips; a key
                    // with no tooltip entry gets null.
                    string toolTip = brandingItem.DisplayModuleCalloutTooltips
                                       ? propertyTooltips.GetValueOrDefault(key)
                                       : null;
                    // The binding path is the normalized name, which must match the key
                    // GetHierarchicalItems writes into each row dictionary.
                    var columnNameStr = GetNormalizedColumnName(key);
                    GridViewDataColumn dataColumn;

                    // hyperlink goes to material numbers, so handle them differently 
                    if (key == PropId.PartNumber)
                    {
                        // The hyperlink map is built from the top-level items. Items that are not
                        // ToolItemViewModel become null here and are filtered out inside the map
                        // builder.
                        var materialNumberToHyperlinkMap =
                            GetMaterialNumberToHyperlinkMap(
                                targetItems?.Select(item => item as ToolItemViewModel));
                        dataColumn = new MaterialNumberDataColumn()
                        {
                            Header = normalizedColumnHeader,
                            ToolTip = toolTip,
                            DataMemberBinding = new Binding(columnNameStr),
                            IsFilterable = key != PropId.Description,
                            Tag = key,
                            BrandingItem = brandingItem,
                            MaterialNumberToHyperlink = materialNumberToHyperlinkMap
                        };
                    }
                    else
                    {
                        dataColumn = new GridViewDataColumn
                        {
                            Header = normalizedColumnHeader,
                            ToolTip = toolTip,
                            DataMemberBinding = new Binding(columnNameStr),
                            IsFilterable = key != PropId.Description,
                            Tag = key
                        };
                    }

                    dataColumn.IsSortable = true;

                    // The default sort is ascending. If any column key is in the branding's sort
                    // list, every listed key gets a descriptor. Otherwise only the first key in
                    // the column list is sorted. Example: with columns [A, B, C] and sort list
                    // {C}, only C is sorted; with sort list {D}, A is sorted.
                    if (brandingItem.AllowDefaultSortingInArtwork)
                    {
                        ColumnSortDescriptor descriptor = new ColumnSortDescriptor
                        {
                            Column = dataColumn,
                            SortDirection = System.ComponentModel.ListSortDirection.Ascending
                        };

                        if (columns.Any(c => brandingItem.ArtworkGridSortPropId.Contains(c)))
                        {
                            if (brandingItem.ArtworkGridSortPropId.Contains(key))
                            {
                                listView.SortDescriptors.Add(descriptor);
                            }
                        }
                        else if (key == columns.First())
                        {
                            listView.SortDescriptors.Add(descriptor);
                        }
                    }

                    // The Supplier cell template displays the BrandedImageName that
                    // GetHierarchicalItems stores under SourceBrandImageName.
                    if (key == PropId.Supplier)
                    {
                        dataColumn.CellTemplate = (DataTemplate)listView.FindResource("SourceBrandTemplate");
                    }

                    // A Grade column is kept out of the grid unless the branding asks for it,
                    // though the Grade template is still assigned to it and each row still carries
                    // its grade value.
                    if (key != PropId.Grade || brandingItem.ShowGradeColumnInArtworkGrid)
                    {
                        listView.Columns.Add(dataColumn);
                    }

                    if (!isFirstColumn)
                    {
                        isFirstColumn = key == PropId.Grade;
                        if (isFirstColumn)
                        {
                            dataColumn.CellTemplate = (DataTemplate)listView.FindResource("GradeDataTemplate");
                        }
                    }

                    // Templates are assigned after the column is added. This works because the
                    // column object is the same instance, and any later assignment for the same
                    // key replaces an earlier one.
                    if (key == PropId.Description)
                    {
                        dataColumn.CellTemplate = (DataTemplate)listView.FindResource("descriptionDataTemplate");
                    }

                    if (PropertyUtil.IsCatalogProperty(key))
                    {
                        dataColumn.CellTemplate = (DataTemplate)listView.FindResource("CatalogNumberNoImageDataTemplate");
                    }

                    if (key == PropId.ToolAttachement2D)
                    {
                        dataColumn.CellTemplate = (DataTemplate)listView.FindResource("2DDownloadTemplate");
                        dataColumn.Tag = key;
                    }

                    if (key == PropId.ToolAttachement3DDetailed)
                    {
                        dataColumn.CellTemplate = (DataTemplate)listView.FindResource("3DDetailedDownloadTemplate");
                        dataColumn.Tag = key;
                    }
                    if (key == PropId.ToolAttachement3DLight)
                    {
                        dataColumn.CellTemplate = (DataTemplate)listView.FindResource("3DLightDownloadTemplate");
                        dataColumn.Tag = key;
                    }
                }
            }
            // if all items are tool items add the grade details column at the end
            if (targetItems.All(t => t is ToolItemViewModel))
            {
                if (targetItems.Select(t => t as ToolItemViewModel).Any(ti => ti.Materials.Any()))
                {
                    // With alternate workpieces enabled, a first-choice column is always added,
                    // and an alternate-choice column is added only if some item has alternate
                    // materials. Otherwise a single workpiece-materials column is added.
                    if (brandingItem.DisplayAlternateWorkpiece)
                    {
                        SetupMaterialDataTemplate(listView, "MaterialFirstChoiceDataTemplate", Resource.FirstChoice);

                        if (targetItems.Select(t => t as ToolItemViewModel).Any(ti => ti.AlternateMaterials.Any()))
                        {
                            SetupMaterialDataTemplate(listView, "MaterialAlternateChoiceDataTemplate", Resource.AlternateChoice);
                        }
                    }
                    else
                    {
                        SetupMaterialDataTemplate(listView, "MaterialFirstChoiceDataTemplate",
                            Resource.WorkpieceMaterials);
                    }

                    // This column binds to GradeDescription, a key rows get only when they have
                    // materials and a non-blank description.
                    var gradeDescriptionColumn = new GridViewDataColumn
                    {
                        CellTemplate = (DataTemplate)listView.FindResource("GradeDescriptionTemplate"),
                        IsSortable = false,
                        DataMemberBinding = new Binding("GradeDescription")
                    };
                    listView.Columns.Add(gradeDescriptionColumn);
                }
            }
        }

        private static void AdjustColumnStyle(RadTreeListView listView)
        {
            ClientBrandingItem clientBrandingItem = GetClientBrandingInfo(listView);
            // Collects the keys whose property info is marked fractional. If the DataContext is
            // not an ArtworkDataTransfer, the result is null.
            var fractionProps = (listView.DataContext as ArtworkDataTransfer)
                               ?.ViewModel.PropertiesInfo.Where(x => x.Value.IsFractional)
                                .Select(x => x.Key)
                                .ToList();

            // Only GridViewDataColumn instances are styled, so the checkbox select column is
            // skipped.
            foreach (var gridViewColumn in listView.Columns.OfType<GridViewDataColumn>())
            {
                // first center text gird cells if client branding says so
                if (clientBrandingItem.CenterTextInArtworkGridCells)
                {
                    gridViewColumn.TextAlignment = TextAlignment.Center;
                    gridViewColumn.HeaderTextAlignment = TextAlignment.Center;
                }

                // second higlight the fraction optional columns in the grid
                if (clientBrandingItem.HighlightFractionColumnsInArtworkGrid && fractionProps.AnyOpt())
                {
                    PropId propId;
                    // A column is highlighted only if its binding path parses back into a PropId
                    // that is in the fractional set. Columns with no binding or a renamed path,
                    // such as "grade" or "catalognumber", do not parse and are left alone.
                    if (Enum.TryParse(gridViewColumn.DataMemberBinding?.Path.Path, out propId) && fractionProps.ContainsOpt(propId))
                    {
                        var cellStyle = listView.FindResource("FractionalPropHeaderCell") as Style;
                        gridViewColumn.HeaderCellStyle = cellStyle;
                    }
                }
            }
        }

        /// <summary> Required for binding to the ItemSource
        /// Adds only the properties that are the CategoryProperties for each ChildItem i.e actual Items and
        /// not its ancestors such as ToolType, Geometry, Brand etc.
        /// </summary>
        /// <param name="targetItem">The selected item.</param>
        /// <param name="columns">the identifiers.</param>
        /// <returns></returns>
        private static ObservableCollection<IDictionary<string, dynamic>> GetHierarchicalItems(
            RadTreeListView listView,
            IEnumerable<KeyValueModel> targetItems,
            List<PropId> columns)
        {
            // Each call builds one level of the tree. AddChildren calls back into this method for
            // nested items, so the recursion ends at items with no child list.
            ObservableCollection<IDictionary<string, dynamic>> dataItemsList = new ObservableCollection<IDictionary<string, dynamic>>();

            foreach (KeyValueModel item in targetItems)
            {
                // An ExpandoObject is used as a dictionary so each row can hold whatever keys the
                // columns need, and the string-keyed column bindings can read them.
                IDictionary<string, dynamic> dict = new ExpandoObject();  // Mutable Anonymous

                // The row is added before it is filled; since it is the same object, the filling
                // that follows still shows up in the collection.
                dataItemsList.Add(dict);

                bool isFirstColumn = false;
                foreach (PropId key in columns)
                {
                    string propName = GetNormalizedColumnName(key);
                    List<PropId> ks = item.ModelProperties.Keys.ToList();
                    // A grade value with several grades becomes a placeholder asking the user to
                    // choose. Example: "G1,G2" shows the choose-grade text, while the tooltip set
                    // below keeps "G1,G2".
                    if (key == PropId.Grade && ks.Any(propId => propId == key) && item.ModelProperties[key].Contains(","))
                    {
                        dict[propName] = Resource.ChooseGrade;
                    }
                    else if (ks.Any(propId => propId == key) && key != PropId.LinkToEngineering)
                    {
                        // Description is written only for tool items, so other rows leave the
                        // Description cell empty.
                        if (!(item is ToolItemViewModel) && key == PropId.Description)
                        {
                            continue;
                        }
                        // Several catalog keys share the name "catalognumber", so the last catalog
                        // key present in column order overwrites the earlier ones in the row.
                        dict[propName] = item.ModelProperties[key];
                    }
                    if (!isFirstColumn)
                    {
                        isFirstColumn = key == PropId.Grade;
                        if (isFirstColumn)
                        {
                            // The tooltip is the grade's full raw value, read again from the model
                            // properties.
                            dict["ToolTip"] = GetGradeToolTip(item, key);
                        }
                    }
                }
                // The row's SourceBrandImageName text is replaced with a BrandedImageName for the
                // Supplier template, keeping the text as ImageName.
                if (columns.Contains(PropId.Supplier))
                {
                    dict[SourceBrandImageName] = new BrandedImageName()
                    {
                        Brand = Brand.CuratedEngineering,
                        ImageName = dict[SourceBrandImageName].ToString()
                    };
                }

                if (columns.Contains(PropId.Description))
                {
                    // Rows get an explicit null ImageName whenever a Description column exists.
                    dict["ImageName"] = null;
                }

                var viewModel = item as ToolItemViewModel;
                if (viewModel != null)
                {
                    // Tool rows take extra keys from three helpers; they use the grid's branding
                    // item, except SetupNewTools, which reads the globally selected brand.
                    var brandingItem = GetClientBrandingInfo(listView);
                    dict["IsSelectable"] = viewModel.IsSelectable;

                    HandlePreferredTool(dict, viewModel, brandingItem);
                    SetupNewTools(dict, viewModel);
                    SetupEmptyHeaderColumnData(dict, viewModel, brandingItem);

                    if (viewModel.Materials.Any() || viewModel.AlternateMaterials.Any())
                    {
                        dict["Materials"] = viewModel.Materials;
                        dict["AlternateMaterials"] = viewModel.AlternateMaterials;
                        if (viewModel.GradeDescription != null && !string.IsNullOrWhiteSpace(viewModel.GradeDescription))
                        {
                            dict["GradeDescription"] = viewModel.GradeDescription;
                        }
                    }
                }
                // The original model is kept under "Model" so selection logic and templates can
                // reach it; SetInitialSelection relies on this key.
                dict["Model"] = item;
                // Children are built recursively with the same column list, so nested rows share
                // the parent's keys and bindings.
                dict["Children"] = AddChildren(listView, item, columns);
            }
            return dataItemsList;
        }

        /// <summary>
        /// Adds a configure-custom-tool entry only when the columns include the custom tool type
        /// ID. The tool type comes from the parent group if there is one, otherwise from the item
        /// itself. The catalog number is read back from the row under the PartNumber key, and an
        /// Unknown type or a missing ToolItem gives null.
        /// </summary>
        private static void SetupConfigureCustomTool(List<PropId> columns, IDictionary<string, dynamic> dict, ToolItemViewModel toolItemViewModel, ClientBrandingItem brandingItem)
        {
            var hasCustomFactoryToolTypeId = columns.Contains(PropId.CustomToolFactoryToolTypeID);
            if (!hasCustomFactoryToolTypeId)
            {
                return;
            }

            var configureCustomToolName = GetNormalizedColumnName(PropId.ConfigureCustomTool);

            if (toolItemViewModel.ToolItem != null)
            {
                var materialPropId = columns.Find(key => key == PropId.PartNumber);
                dict.TryGetValue(materialPropId.ToString(), out var catalogNumberObj);

                var userCustomToolType = toolItemViewModel.ParentGroup != null ?
                    toolItemViewModel.ParentGroup.ModelProperties[PropId.CustomToolFactoryToolTypeID].ToEnum<UserCustomToolType>() :
                    toolItemViewModel.ModelProperties[PropId.CustomToolFactoryToolTypeID].ToEnum<UserCustomToolType>();

                if (userCustomToolType != UserCustomToolType.Unknown)
                {
                    dict[configureCustomToolName] = new ConfigureCustomToolViewModel(userCustomToolType, UserCustomToolConfigMode.Inventory, toolItemViewModel.ToolItem.Item.ID, catalogNumberObj as string, toolItemViewModel.LeafParentNode, brandingItem.Brand);
                }
                else
                {
                    dict[configureCustomToolName] = null;
                }
            }
            else
            {
                dict[configureCustomToolName] = null;
            }
        }

        private static void HandlePreferredTool(
            IDictionary<string, dynamic> dict,
            ToolItemViewModel toolItemViewModel,
            ClientBrandingItem brandingItem)
        {
            // Nothing is written unless availability checking is on. A missing ToolItem gets a
            // null entry, while a ToolItem without an Item writes no entry at all.
            if (brandingItem != null && brandingItem.CanCheckAvailability)
            {
                if (toolItemViewModel.ToolItem != null)
                {
                    if (toolItemViewModel.ToolItem.Item != null)
                    {
                        bool isPreferredToolExists = false;

                        List<IPreferredItemLocation> itemLocations = null;

                        if (brandingItem.CanShowPreferredTools)
                        {
                            if (toolItemViewModel.ToolItem != null)
                            {
                                // IsPreferred fills itemLocations through the ref parameter, and
                                // those locations go into the view model below.
                                isPreferredToolExists = toolItemViewModel.ToolItem.IsPreferred(brandingItem.Brand, ref itemLocations);
                            }
                            else if (toolItemViewModel.Items.Any())
                            {
                                isPreferredToolExists = toolItemViewModel.Items.Any(
                                    item => item.ToolItem != null && item.ToolItem.IsPreferred(brandingItem.Brand, ref itemLocations));
                            }
                        }

                        dict[PreferredToolInfoKey] = new PreferredItemViewModel(isPreferredToolExists, itemLocations);

                        if (isPreferredToolExists)
                        {
                            // Once any row is preferred, the shared column stays visible for the
                            // rest of this build.
                            _preferredItemColumn.IsVisible = true;
                        }
                    }
                }
                else
                {
                    dict[PreferredToolInfoKey] = null;
                }
            }
        }
        private static void SetupNewTools(IDictionary<string, dynamic> dict, ToolItemViewModel toolItemViewModel)
        {

            // New-tool flags follow the globally selected brand rather than the attached branding
            // item.
            if (ClientBranding.Instance.SelectedBrand.CanShowNewTools)
            {
                //Set New Flag
                bool isNewExist = false;
                // An item's own ToolItem decides whether it is new. Without one, the item counts
                // as new if any child with a ToolItem is new.
                if (toolItemViewModel.ToolItem != null)
                {
                    isNewExist = toolItemViewModel.ToolItem.IsNew();
                }
                else if (toolItemViewModel.Items.Any())
                {
                    isNewExist = toolItemViewModel.Items.Any(item => item.ToolItem != null && item.ToolItem.IsNew());
                }

                // Visibility, tooltip and image keys are read by the status cell template, and the
                // best-fit keys are set for every tool row regardless of the new flag.
                dict["IsStatusVisible"] = isNewExist;
                dict["ItemStatusTooltip"] = isNewExist ? Resource.NewToolTooltip : string.Empty;

                dict["StatusImageSource"] = "/MiviNorClientImageResources;component/New.png";

                dict["BestFitImageSource"] = "/MiviNorClientImageResources;component/BestFit.png";
                dict["IsBestFitVisible"] = toolItemViewModel.IsBestFit;
                dict["BestFitTooltip"] = Resource.BestFitToolTip;
            }
        }

        private static void SetupEmptyHeaderColumnData(IDictionary<string, dynamic> dict, ToolItemViewModel toolItemViewModel, ClientBrandingItem brandingItem)
        {
            ToolLibraryType toolLibType = ToolLibraryType.Unknown;
            // The library type comes from the item itself when it has a ToolItem, otherwise from
            // the first child that has one. With neither, the type stays Unknown.
            if (toolItemViewModel.ToolItem != null)
            {
                toolLibType = toolItemViewModel.ToolLibraryType;
            }
            else if (toolItemViewModel.Items != null && toolItemViewModel.Items.Any())
            {
                toolLibType =
                    toolItemViewModel.Items.FirstOrDefault(item => item.ToolItem != null)?.ToolLibraryType ?? ToolLibraryType.Unknown;
            }

            dict["IsToolLibraryVisible"] = toolLibType != ToolLibraryType.Unknown;

            // Personal and Workshop share the workshop image and tooltip. Unknown clears both, and
            // any other value leaves these keys unset.
            switch (toolLibType)
            {
                case ToolLibraryType.Unknown:
                    dict["ToolLibraryImageSource"] = null;
                    dict["ToolLibraryToolTip"] = String.Empty;
                    break;
                case ToolLibraryType.Personal:
                case ToolLibraryType.Workshop:
                    dict["ToolLibraryImageSource"] = "/MiviNorClientImageResources;component/MyShop.png";
                    dict["ToolLibraryToolTip"] = Resource.MyWorkshop;
                    break;
            }

            // The make-to-order flag is written as false first, and it becomes the item's real
            // value only when availability checking is on and the item has both a ToolItem and an
            // Item.
            dict[IsMakeToOrder] = false;
            if (brandingItem != null && brandingItem.CanCheckAvailability && toolItemViewModel.ToolItem != null &&
                toolItemViewModel.ToolItem.Item != null)
            {
                dict[IsMakeToOrder] = toolItemViewModel.MakeToOrder;
            }

            // show the Header Empty column if Toollibrary or Makeorder supported
            if (toolLibType != ToolLibraryType.Unknown || toolItemViewModel.MakeToOrder)
            {
                // This check reads MakeToOrder directly, so the shared column can be shown even
                // when the row's flag above stayed false.
                _emptyHeaderColumn.IsVisible = true;
            }

        }

        /// <summary>
        /// Since the  targetItem can have children and further its children can have children,
        /// and given they all have some common anscestor prpoerties which we do not want to display,
        /// recursively add the children.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="ks"></param>
        /// <returns></returns>
        private static ObservableCollection<IDictionary<string, dynamic>> AddChildren(
            RadTreeListView listView,
            KeyValueModel parent,
            List<PropId> columns)
        {
            ObservableCollection<IDictionary<string, dynamic>> children = new ObservableCollection<IDictionary<string, dynamic>>();
            IEnumerable<KeyValueModel> itemViewModels = null;

            // Only tool items and assembly nodes have child lists. Every other model gets an empty
            // collection and becomes a leaf.
            if (parent is ToolItemViewModel)
            {
                itemViewModels = ((ToolItemViewModel)parent).Items;
            }

            if (parent is AssemblyNodeViewModel)
            {
                itemViewModels = ((AssemblyNodeViewModel)parent).Items;
            }

            if (itemViewModels != null)
            {
                // The child sequence is turned into an array once, so it is not enumerated twice
                // for the Any check and the recursive build.
                var enumerable = itemViewModels as KeyValueModel[] ?? itemViewModels.ToArray();
                // The flag is set before recursing, so any single non-empty child list anywhere in
                // the tree marks the whole grid as having children.
                if (!HasAnyChildren && enumerable.Any())
                {
                    HasAnyChildren = true;
                }
                return GetHierarchicalItems(listView, enumerable, columns);
            }

            return children;
        }

        // get the tool time gradde
        private static string GetGradeToolTip(KeyValueModel kvm, PropId gradeKey)
        {
            // Returns the raw grade string, which may list several grades, or null when the item
            // has no grade property.
            if (kvm.ModelProperties.Keys.Any(key => key == gradeKey))
            {
                return kvm.ModelProperties[gradeKey];
            }
            return null;
        }

        /// <summary>
        /// Gives the binding key for a property. Grade, every catalog property and Description get
        /// fixed names; other keys use the enum name with '.' and '/' removed. These names must
        /// match the paths used by the column bindings.
        /// </summary>
        private static string GetNormalizedColumnName(PropId propId)
        {
            if (propId == PropId.Grade)
            {
                return "grade";
            }
            if (PropertyUtil.IsCatalogProperty(propId))
            {
                return CatalogNumberColumnName;
            }
            if (propId == PropId.Description)
            {
                return "Description";
            }
            var name = propId.ToString();
            // Replace any invalid chars in the propId name
            foreach (char invalidChar in InvalidColumnCharacters)
            {
                name = name.Replace(invalidChar.ToString(System.Globalization.CultureInfo.InvariantCulture), "");
            }
            return name;
        }

        /// <summary>
        /// Gives the display header, checked in the order written. Branding supplies the catalog,
        /// description and order number headers, the view model's property names are tried next,
        /// and the enum name is the fallback. A blank property name also falls back to the enum
        /// name.
        /// </summary>
        public static string GetNormalizedColumnHeader(PropId key, ClientBrandingItem brandingItem, IDictionary<PropId, string> propertyNames)
        {
            if (key == PropId.Grade)
            {
                return Resource.Grade;
            }

            if (PropertyUtil.IsCatalogProperty(key))
            {
                return brandingItem.CatalogNumber;
            }

            if (key == PropId.Description)
            {
                return brandingItem.Description;
            }

            if (key == PropId.PartNumber)
            {
                return brandingItem.OrderNumber;
            }

            if (key == PropId.CommonName)
            {
                return Resource.CustomerPartNumber;
            }

            if (key == PropId.CustomToolFactoryToolTypeID)
            {
                return Resource.Configure;
            }

            if (propertyNames != null && propertyNames.ContainsKey(key) && !string.IsNullOrWhiteSpace(propertyNames[key]))
            {
                return propertyNames[key];
            }

            return key.ToString();
        }

        /// <summary>
        /// Material columns have no binding path, so their templates read the row data themselves,
        /// and these columns cannot be sorted.
        /// </summary>
        private static void SetupMaterialDataTemplate(RadTreeListView listView, string templateName,
            string headerName)
        {
            var materialColumn = new GridViewDataColumn
            {
                CellTemplate = (DataTemplate)listView.FindResource(templateName),
                Header = headerName,
                IsSortable = false
            };
            listView.Columns.Add(materialColumn);
        }

        private static void SetInitialSelection(RadTreeListView listView)
        {
            // Only top-level rows are checked, in order. The first row whose model is not an
            // AddRelatedItemViewModel is selected, and if there is none the selection is left as
            // it was.
            foreach (dynamic value in (IEnumerable<IDictionary<string, dynamic>>)listView.ItemsSource)
            {
                if (value["Model"] as AddRelatedItemViewModel == null)
                {
                    listView.SelectedItem = value;
                    break;
                }
            }
        }

        private static List<PropId> GetColumns(IEnumerable<KeyValueModel> targetItems)
        {
            // These keys never become columns, even though rows still carry them in their models.
            var columnsToHide = new List<PropId>
            {
                PropId.Brand,
                PropId.Part_Number_Link,
                PropId.ItemID,
                PropId.LinkToEngineering
            };

            // Collects every key across all items, without repeats, in the order first seen.
            // Example: items with keys {A, B, Brand} and {B, C} give [A, B, C].
            var columns =
                targetItems.SelectMany(param => param.ModelProperties.Keys)
                           .Where(q => !columnsToHide.Contains(q))
                           .Select(g => g);

            return columns.Distinct().ToList();
        }

        private static bool ShowStatusColumn(IEnumerable<KeyValueModel> models)
        {
            // Returns true at the first tool item that is new, has a new direct child, or is a
            // best fit. Other model types are ignored, and an empty list gives false.
            foreach (var model in models)
            {
                var item = model as ToolItemViewModel;
                if (item != null)
                {
                    if (item.ToolItem != null && item.ToolItem.IsNew())
                    {
                        return true;
                    }

                    // Children without a ToolItem, such as nested groups, are skipped.
                    if (item.Items.Any(x => x.ToolItem != null && x.ToolItem.IsNew()))
                        return true;

                    // Best Fit
                    if (item.IsBestFit)
                    {
                        return true;
                    }
                   
                }
            }

            return false;
        }

        /// <summary>
        /// Maps each order number to its Part_Number_Link value, looking through nested groups, for
        /// the hyperlink column.
        /// </summary>
        private static Dictionary<string, string> GetMaterialNumberToHyperlinkMap(IEnumerable<ToolItemViewModel> source)
        {
            if (!source.AnyOpt())
            {
                
                return new Dictionary<string, string>();
            }

            // Leaf entries at this level need an order number and a non-empty link; items lacking
            // either add nothing to the map.
            IEnumerable<ToolItemViewModel> leafItems = source
                .Where(item => item != null &&
                      !item.OrderNumber.IsNullOrEmptyOrWhiteSpace() &&
                      !string.IsNullOrEmpty(item.ModelProperties.GetValueOrDefault(PropId.Part_Number_Link)));

            // Recurses into the children of group rows (no order number but with children), then
            // appends this level's leaf entries. GroupBy keeps the first value per order number,
            // so a child's link wins over a duplicate at this level, and within leafItems the
            // first entry wins.
            return GetMaterialNumberToHyperlinkMap(
                    source.Where(item => item != null && item.OrderNumber.IsNullOrEmpty() && item.Items.AnyOpt())
                    .SelectMany(item => item.Items))
                .Concat(
                    leafItems
                        .Select(item => new KeyValuePair<string, string>(item.OrderNumber,
                            item.ModelProperties.GetValueOrDefault(PropId.Part_Number_Link))))
                .GroupBy(item => item.Key)
                .ToDictionary(g => g.Key, g => g.Select(item => item.Value).FirstOrDefault());

        }
    }
}
