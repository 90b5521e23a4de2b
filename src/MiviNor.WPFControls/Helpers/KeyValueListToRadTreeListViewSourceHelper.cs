/*
 * Builds a Telerik RadTreeListView's rows and columns from a list of key/value models, driven by
 * attached properties. Setting Items runs InitializeRadTreeListView, which collects the distinct
 * property keys as columns. It adds conditional fixed columns (select box, availability, tool
 * library, status) ahead of one column per key. Each row is an ExpandoObject dictionary keyed by
 * normalized column names, so the columns' bindings resolve against it. Child rows are built
 * recursively from tool items and assembly nodes with the same column list. Static state
 * (HasAnyChildren and the tool library column) is shared by every list view, reset or replaced on
 * each rebuild, and read later in the same pass.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.Data;
using System.Collections.ObjectModel;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Artwork;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Serializable;
using MiviNor.Client.Serializable.Api;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.Common.Property;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace MiviNor.WPFControls.Helpers
{
	public class KeyValueListToRadTreeListViewSourceHelper
	{
	    /// <summary>
	    /// Changing this property is the only trigger for rebuilding the grid; the other attached
	    /// properties are read at that moment, so they must be set before or together with Items to
	    /// take effect.
	    /// </summary>
	    public static readonly DependencyProperty ItemsProperty = DependencyProperty.RegisterAttached("Items", typeof(List<KeyValueModel>), typeof(KeyValueListToRadTreeListViewSourceHelper), new FrameworkPropertyMetadata(OnItemsChangedCallback));
		/// <summary>
		/// Copied to IsSortable on each property column; the fixed columns are never sortable
		/// regardless of this flag.
		/// </summary>
		public static readonly DependencyProperty CanUserSortProperty = DependencyProperty.RegisterAttached("CanUserSort", typeof(bool), typeof(KeyValueListToRadTreeListViewSourceHelper));
		/// <summary>
		/// When true, the first top-level row whose model is not an AddRelatedItemViewModel is
		/// selected after each rebuild.
		/// </summary>
		public static readonly DependencyProperty InitializeSelectedItemProperty = DependencyProperty.RegisterAttached("InitializeSelectedItem", typeof(bool), typeof(KeyValueListToRadTreeListViewSourceHelper));
        public static readonly DependencyProperty OwnerProperty = DependencyProperty.RegisterAttached("Owner", typeof(string), typeof(KeyValueListToRadTreeListViewSourceHelper));
        /// <summary>
        /// When true, the distinct-values handler is attached so filter lists are collected from
        /// the whole row tree rather than only the top level.
        /// </summary>
        public static readonly DependencyProperty SupportsDistinctValuesLoadingProperty = DependencyProperty.RegisterAttached("SupportsDistinctValuesLoading", typeof(bool), typeof(KeyValueListToRadTreeListViewSourceHelper));
        /// <summary>
        /// Only ever switches filtering on; when false, the grid's own IsFilteringAllowed is left
        /// as it was, except for the please-wait placeholder, which turns it off.
        /// </summary>
        public static readonly DependencyProperty IsFilteringAllowedProperty = DependencyProperty.RegisterAttached("IsFilteringAllowed", typeof(bool), typeof(KeyValueListToRadTreeListViewSourceHelper));
        /// <summary>
        /// Every catalog property maps to this single row key, so when a row has several catalog
        /// properties their values overwrite one another and the one latest in column order wins.
        /// </summary>
        private const string CatalogNumberColumnName = "catalognumber";
	    public static readonly DependencyProperty ViewModelProperty = DependencyProperty.RegisterAttached("ViewModel", typeof(NotifyObject), typeof(KeyValueListToRadTreeListViewSourceHelper), null);
	    public static readonly DependencyProperty LoadOnDemandProperty = DependencyProperty.RegisterAttached("LoadOnDemand", typeof(bool), typeof(KeyValueListToRadTreeListViewSourceHelper));
	    /// <summary>
	    /// Read for nearly every column and row decision, and dereferenced without a null check in
	    /// AddArtworkViewColumns, so it must be set before Items whenever the list is non-empty.
	    /// </summary>
	    public static readonly DependencyProperty ClientBrandingInfoProperty = DependencyProperty.RegisterAttached("ClientBrandingInfo", typeof(ClientBrandingItem), typeof(KeyValueListToRadTreeListViewSourceHelper));
		/// <summary>
		/// Stripped from column names because '.' and '/' are path separators in WPF binding paths,
		/// and a row key containing them would not bind. For example, a name "A.B/C" becomes the
		/// key "ABC".
		/// </summary>
		public static char[] InvalidColumnCharacters = {'.', '/'};
        /// <summary>
        /// Static, so it is one flag for all list views. It is reset at the start of each rebuild
        /// and set by AddChildren while rows are built, which is why it can only be read after
        /// ItemsSource has been assigned.
        /// </summary>
        public static bool HasAnyChildren { get; protected set; }
    
        /// <summary>
        /// Holds the most recently created tool library column. SetupToolLibrary makes it visible
        /// while rows are built, so it has to be created by AddArtworkViewColumns first.
        /// </summary>
        private static GridViewDataColumn _toolLibraryColumn;

        public static NotifyObject GetViewModel(DependencyObject obj)
        {
            return (NotifyObject)obj.GetValue(ViewModelProperty);
        }

        public static void SetViewModel(DependencyObject obj, NotifyObject value)
        {
            obj.SetValue(ViewModelProperty, value);
        }

	    public static List<KeyValueModel> GetItems(DependencyObject obj)
		{
			return (List<KeyValueModel>)obj.GetValue(ItemsProperty);
		}

	    public static void SetItems(DependencyObject obj, List<KeyValueModel> value)
		{
			obj.SetValue(ItemsProperty, value);
		}

		public static bool GetCanUserSort(DependencyObject obj)
		{
			return (bool)obj.GetValue(CanUserSortProperty);
		}

		public static void SetCanUserSort(DependencyObject obj, bool value)
		{
			obj.SetValue(CanUserSortProperty, value);
		}

        public static bool GetInitializeSelectedItem(DependencyObject obj)
	    {
	        return (bool)obj.GetValue(InitializeSelectedItemProperty);
	    }

        public static void SetInitializeSelectedItem(DependencyObject obj, bool value)
	    {
	        obj.SetValue(InitializeSelectedItemProperty, value);
	    }

        public static string GetOwner(DependencyObject obj)
        {
            return (string)obj.GetValue(OwnerProperty);
        }

        public static void SetOwner(DependencyObject obj, string value)
        {
            obj.SetValue(OwnerProperty, value);
        }

        public static bool GetSupportsDistinctValuesLoading(DependencyObject obj)
        {
            return (bool)obj.GetValue(SupportsDistinctValuesLoadingProperty);
        }

        public static void SetSupportsDistinctValuesLoading(DependencyObject obj, bool value)
        {
            obj.SetValue(SupportsDistinctValuesLoadingProperty, value);
        }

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
	    /// Ignores targets that are not RadTreeListView and ignores null values, so clearing Items
	    /// leaves the previous rows and columns in place.
	    /// </summary>
	    private static void OnItemsChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
	    {
	        var listView = d as RadTreeListView;
	        if (listView != null && e.NewValue != null)
	        {
	            var targetItems = (List<KeyValueModel>) e.NewValue;
	            InitializeRadTreeListView(listView, targetItems);
	        }
	    }

        /// <summary>
        /// The order of steps matters. The old source and columns are cleared first so that the
        /// fixed and property columns are rebuilt in a fixed left-to-right order. Rows are built
        /// after the columns, and the expander style is chosen only once row building has set
        /// HasAnyChildren.
        /// </summary>
        protected static void InitializeRadTreeListView(RadTreeListView listView, List<KeyValueModel> targetItems)
	    {
	        // Nulls are dropped up front, so later steps can dereference every model without
	        // checking it.
	        targetItems = targetItems.Where(item => item != null).ToList();
	        // A single item whose first property value equals the please-wait text is treated as a
	        // loading placeholder, and filtering is turned off while it is shown.
	        if (targetItems.Count == 1 && targetItems.First().ModelProperties.Any() && targetItems.First().ModelProperties.First().Value == Resource.PleaseWait)
	        {
	            listView.IsFilteringAllowed = false;
	        }
            else if(GetIsFilteringAllowed(listView))
	        {
	            listView.IsFilteringAllowed = true;
	        }

            if (GetSupportsDistinctValuesLoading(listView))
            {
                // This is a plain += each time a rebuild runs with the flag set.
                listView.DistinctValuesLoading += OnRadTreeListViewDistinctValuesLoading;
            }

            HasAnyChildren = false;
            listView.ItemsSource = null;
            listView.Columns.Clear();

            var columns = GetColumns(targetItems);
            AddArtworkViewColumns(listView, targetItems, columns);
            
	        listView.ItemsSource = GetHierarchicalItems(listView, targetItems, columns);

            // Hides the expander column for all items in the treelist when no child/ grandchildren exist
            if (!HasAnyChildren)
	        {
	            // An empty list adds no columns, because AddArtworkViewColumns returns early,
	            // hence the count guard. Otherwise column 0 is the select check box column.
	            if (listView.Columns.Count > 0)
	            {
                    listView.Columns[0].CellStyle = listView.FindResource("FirstColummNoChildrenInWholeGridStyle") as Style;
	            }
	        }

	        if (GetInitializeSelectedItem(listView))
	        {
	            SetInitialSelection(listView);
	        }
	    }

        /// <summary>
        /// Assumes ItemsSource is the ObservableCollection built by GetHierarchicalItems. The
        /// filter popup is then offered every distinct value of this column across all nesting
        /// levels.
        /// </summary>
        private static void OnRadTreeListViewDistinctValuesLoading(object sender, GridViewDistinctValuesLoadingEventArgs e)
        {
            var treelistview = (RadTreeListView)sender;
            var column = (GridViewDataColumn)e.Column;
            var rows = (ObservableCollection<object>)treelistview.ItemsSource;
            var values = new List<object>();
            AddDistinctValues(values, rows, column);
            e.ItemsSource = values;
        }

        /// <summary>
        /// Walks the tree depth first, reading each row by the column's binding path, which is the
        /// normalized column name used as the row key. Rows without that key add nothing.
        /// Duplicates are detected with List.Contains, so two equal values such as "10" and "10"
        /// appear once.
        /// </summary>
        private static void AddDistinctValues(List<object> values, IEnumerable<object> rows, GridViewDataColumn column)
        {
            foreach (IDictionary<string, object> row in rows)
            {
                var property = column.DataMemberBinding.Path.Path;
                object value;
                if (row.TryGetValue(property, out value) && !values.Contains(value))
                {
                    values.Add(value);
                }

                // The indexer would throw if the key were missing, but every row built by
                // GetHierarchicalItems sets "Children", so the lookup always succeeds for rows
                // from this helper.
                if (row["Children"] != null)
                {
                    var items = (ObservableCollection<object>)row["Children"];
                    AddDistinctValues(values, items, column);
                }
            }
        }

	    private static void AddArtworkViewColumns(RadTreeListView listView, List<KeyValueModel> targetItems, IEnumerable<PropId> columns)
	    {
            // An empty list adds no columns at all, not even the select column, which is why
            // InitializeRadTreeListView checks the column count afterwards.
            if (targetItems != null && !targetItems.Any())
            {
                return;
            }

	        var hasAddedMaterialColumn = false;
	        var brandingItem = GetClientBrandingInfo(listView);
	        // Requires the list view's DataContext to be an ArtworkDataTransfer; its property
	        // names supply display headers for keys without a fixed header.
	        var propertyNames = ((ArtworkDataTransfer) listView.DataContext).ViewModel.PropertyNames;
            // Headers seen so far. A property key whose header matches an existing one gets no
            // column. For example, several catalog properties all take the branding catalog number
            // header, so only the first of them becomes a column.
            var headers = new HashSet<string>();
            
            // Always add the select check box column
            var selectColumn = new GridViewSelectColumn {CellStyle = listView.FindResource("CheckboxCellStyle") as Style, UniqueName = "MultiSelectCheckBoxColumn"};
            listView.Columns.Add(selectColumn);

            if (brandingItem.CanCheckAvailability)
            {
                var availabilityColumn = new GridViewDataColumn {Header = Resource.AvailabilityHeader, CellTemplate = listView.FindResource("ShowGlobalAvailabilityDataTemplate") as DataTemplate, IsSortable = false};
                listView.Columns.Add(availabilityColumn);
                headers.Add(availabilityColumn.Header.ToString());
            }

            if (!ApplicationObjectsProvider.Instance.Get<ISession>().Info.User.IsGuest &&
                ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>().IsMyToolsLibraryFeatureEnabled)
            {
                _toolLibraryColumn = new GridViewDataColumn {IsVisible = false, IsSortable = false, CellTemplate = listView.FindResource("MyToolsStatusDataTemplate") as DataTemplate};
                listView.Columns.Add(_toolLibraryColumn);
                // The tool library column has no header, so an empty string is recorded; any key
                // whose header normalizes to empty is then skipped.
                headers.Add(string.Empty);
            }

	        // The status column is shown only when some top-level item, or one of its direct
	        // children, is new or a best fit.
	        if (brandingItem.CanShowNewTools && ShowStatusColumn(targetItems))
	        {
	            var column = new GridViewDataColumn { Header = Resource.Status, CellTemplate = listView.FindResource("ToolItemStatusDataTemplate") as DataTemplate, IsSortable = false };
	            listView.Columns.Add(column);
	            headers.Add(column.Header.ToString());
	        }

	        foreach (var key in columns)
	        {
	            var normalizedColumnHeader = GetNormalizedColumnHeader(key, GetClientBrandingInfo(listView), propertyNames);
	            if (headers.Contains(normalizedColumnHeader))
	            {
	                continue;
	            }

	            headers.Add(normalizedColumnHeader);
	            // With catalog hyperlinking enabled, the Order column uses the material number
	            // column type, which also receives the branding item below.
	            var column = (brandingItem.CanHyperlinkCatalogNumber && key == PropId.Order) ? new MaterialNumberDataColumn() : new GridViewDataColumn();
                column.Header = normalizedColumnHeader;
	            // The binding path equals the key under which GetHierarchicalItems stores the
	            // value in each row, so both must keep using GetNormalizedColumnName.
	            column.DataMemberBinding = new Binding(GetNormalizedColumnName(key));
	            column.IsSortable = GetCanUserSort(listView);
	            // Description is not filterable, and GetHierarchicalItems never copies its value
	            // into the row under its column name.
	            column.IsFilterable = key != PropId.Description;
	            column.Tag = key;
                var materialColumn = column as MaterialNumberDataColumn;
                if (materialColumn != null)
                {
                    materialColumn.BrandingItem = brandingItem;
                }

	            listView.Columns.Add(column);

	            // Only the first MaterialDescription key gets the grade template, and the flag
	            // then triggers the extra material columns after the loop.
	            if (!hasAddedMaterialColumn)
	            {
	                hasAddedMaterialColumn = key == PropId.MaterialDescription;
	                if (hasAddedMaterialColumn)
	                {
	                    column.CellTemplate = listView.FindResource("GradeDataTemplate") as DataTemplate;
	                }
	            }

	            if (key == PropId.Description)
	            {
	                column.CellTemplate = listView.FindResource("descriptionDataTemplate") as DataTemplate;
	            }

	            // This runs after the earlier template assignments, so for a key that is both a
	            // description or material key and a catalog property, the catalog template wins.
	            if (PropertyUtil.IsCatalogProperty(key))
	            {
	                // We make sure there is no image on the name part of the catalog number
	                column.CellTemplate = listView.FindResource("CatalogNumberNoImageDataTemplate") as DataTemplate;
	            }

	            if (key == PropId.AvailabilityArtwork2D)
	            {
	                column.CellTemplate = listView.FindResource("2DDownloadTemplate") as DataTemplate;
	                column.Tag = key;
	            }

	            if (key == PropId.AvailabilityArtworkFemStl)
	            {
	                column.CellTemplate = listView.FindResource("3DDetailedDownloadTemplate") as DataTemplate;
	                column.Tag = key;
	            }

	            if (key == PropId.AvailabilityArtworkFemStlLight)
	            {
	                column.CellTemplate = listView.FindResource("3DLightDownloadTemplate") as DataTemplate;
	                column.Tag = key;
	            }
	        }

	        // Material choice columns are appended after all property columns: two when alternate
	        // workpieces are displayed, otherwise one.
	        if (hasAddedMaterialColumn)
	        {
	            if (brandingItem.DisplayAlternateWorkpiece)
	            {
	                SetupMaterialDataTemplate(listView, "MaterialFirstChoiceDataTemplate", Resource.FirstChoice);
	                SetupMaterialDataTemplate(listView, "MaterialAlternateChoiceDataTemplate", Resource.AlternateChoice);
	            }
	            else
	            {
	                SetupMaterialDataTemplate(listView, "MaterialFirstChoiceDataTemplate", Resource.WorkpieceMaterials);
	            }
	        }
	    }

	    /// <summary>
	    /// Every model becomes one ExpandoObject row. Column values are stored under normalized
	    /// names, and "Model" and "Children" are always set. Children are built with the same
	    /// column list, so keys that appear only on child models never get a column.
	    /// </summary>
	    private static ObservableCollection<object> GetHierarchicalItems(RadTreeListView listView, IEnumerable<KeyValueModel> targetItems, List<PropId> columns)
		{
            ObservableCollection<object> items = new ObservableCollection<object>();
			foreach (var parent in targetItems)
			{
			    IDictionary<string, object> itemToAdd = new ExpandoObject();
				items.Add(itemToAdd);
				var hasAddedMaterialColumn = false;
				foreach (var key in columns)
				{
				    var columnName = GetNormalizedColumnName(key);

                    // This list of keys is rebuilt for every column of every row, so the cost
                    // grows with rows times columns times keys.
                    var propertyKey = parent.ModelProperties.Keys.ToList();

                    // A grade list containing a comma, for example "A,B", is shown as the
                    // choose-grade prompt instead. The full string still reaches the tooltip
                    // further down.
                    if (key == PropId.MaterialDescription && propertyKey.Any(propId => propId == key) && parent.ModelProperties[key].Contains(","))
				    {
				        itemToAdd[columnName] = Resource.ChooseGrade;
				    }
				    else if (propertyKey.Any(propId => propId == key) && key != PropId.UseDiameter && key != PropId.Description)
				    {
				        itemToAdd[columnName] = parent.ModelProperties[key];
				    }

                    if (!hasAddedMaterialColumn)
				    {
				        hasAddedMaterialColumn = key == PropId.MaterialDescription;
				        if (hasAddedMaterialColumn)
				        {
				            // The tooltip holds the raw grade text for the row, or null when the
				            // model has no such property.
				            itemToAdd["ToolTip"] = GetGradeToolTip(parent, key);
				        }
				    }
				}

			    var toolItemViewModel = parent as ToolItemViewModel;
			    if (toolItemViewModel != null)
			    {
			        itemToAdd["IsSelectable"] = toolItemViewModel.IsSelectable;
			        HandleGlobalAvailability(columns, itemToAdd, toolItemViewModel, GetClientBrandingInfo(listView));
			        SetupNewTools(itemToAdd, toolItemViewModel);
			        SetupToolLibrary(itemToAdd, toolItemViewModel);
			        if (hasAddedMaterialColumn)
			        {
			            // Material lists are attached only to tool items, and only when a grade
			            // column exists, because the material choice columns are added only in
			            // that case.
			            itemToAdd["Materials"]=toolItemViewModel.Materials;
                        itemToAdd["AlternateMaterials"]=toolItemViewModel.AlternateMaterials;
                    }
			    }

				itemToAdd["Model"] = parent;
				itemToAdd["Children"] = AddChildren(listView, parent, columns);
			}

			return items;
		}

        /// <summary>
        /// Takes the configuration type from the parent group when there is one, otherwise from the
        /// item itself. The catalog number is read from the row under the Order key's name, so this
        /// must run after that value is stored. If the type is Unknown or there is no ToolItem, the
        /// cell is set to null.
        /// </summary>
        private static void SetupConfigureCustomTool(List<PropId> columns, IDictionary<string, object> dict, ToolItemViewModel toolItemViewModel, ClientBrandingItem brandingItem)
        {
            if (!columns.Contains(PropId.CustomToolConfiguration))
            {
                return;
            }

            var columnName = GetNormalizedColumnName(PropId.CustomConfigureColumn);
            if (toolItemViewModel.ToolItem != null)
            {
                // Find returns the default PropId when Order is not among the columns.
                var propId = columns.Find(key => key == PropId.Order);
                object catalogNumber;
                dict.TryGetValue(propId.ToString(), out catalogNumber);
                var customToolType =  toolItemViewModel.ParentGroup != null
                    ? toolItemViewModel.ParentGroup.ModelProperties[PropId.CustomToolConfiguration].ToEnum<UserCustomToolType>()
                    : toolItemViewModel.ModelProperties[PropId.CustomToolConfiguration].ToEnum<UserCustomToolType>();

                if (customToolType != UserCustomToolType.Unknown)
                {
                    dict[columnName] = new ConfigureCustomToolViewModel(customToolType, UserCustomToolConfigMode.Configure, toolItemViewModel.ToolItem.Item.ID, catalogNumber as string, toolItemViewModel.LeafParentNode, brandingItem.Brand);
                    return;
                } 
            }
            
            dict[columnName] = null;
        }

        /// <summary>
        /// With availability checking enabled, a missing ToolItem stores null, but a ToolItem
        /// without an Item stores no entry at all. The row key matches the availability column's
        /// template name.
        /// </summary>
        private static void HandleGlobalAvailability(List<PropId> columns, IDictionary<string, object> dict, ToolItemViewModel toolItemViewModel, ClientBrandingItem brandingItem)
        {
            if (brandingItem != null && brandingItem.CanCheckAvailability)
            {
                if (toolItemViewModel.ToolItem == null)
                {
                    dict["ShowGlobalAvailability"] = null;
                    return;
                } 

                if (toolItemViewModel.ToolItem.Item != null)
                {
                    var isPreferred = false;
                    List<DataContractsInterface.IPreferredItemLocation> itemLocations = null;
                    if (brandingItem.CanShowPreferredTools)
                    {
                        if (toolItemViewModel.ToolItem != null)
                        {
                            // The preferred locations returned through the ref argument are not
                            // used; only the yes/no result is passed on.
                            isPreferred = toolItemViewModel.ToolItem.IsPreferred(brandingItem.Brand, ref itemLocations);
                        }
                        else if (toolItemViewModel.Items.Any())
                        {
                            isPreferred = toolItemViewModel.Items.Any(item => item.ToolItem != null && item.ToolItem.IsPreferred(brandingItem.Brand, ref itemLocations));
                        }
                    }

                    dict["ShowGlobalAvailability"] = new ShowGlobalAvailabilityViewModel(toolItemViewModel.ToolItem.Item.ID, null, null, brandingItem.Brand, isPreferred, null, false);
                }
            }
        }

        /// <summary>
        /// Uses the globally selected brand rather than the list view's attached branding item. The
        /// image paths are always set; only the visibility and tooltip values vary per row.
        /// </summary>
        private static void SetupNewTools(IDictionary<string, object> dict, ToolItemViewModel toolItemViewModel)
        {
            if (ClientBranding.Instance.SelectedBrand.CanShowNewTools)
            {
                var isNewVisible = false;

                if (toolItemViewModel.ToolItem != null)
                {
                    // A leaf uses its own ToolItem; a group counts as new when any of its direct
                    // children is new.
                    isNewVisible = toolItemViewModel.ToolItem.IsNew();
                }
                else if (toolItemViewModel.Items.Any())
                {
                    isNewVisible = toolItemViewModel.Items.Any(item => item.ToolItem != null && item.ToolItem.IsNew());
                }

                dict["IsStatusVisible"] = isNewVisible;
                dict["ItemStatusTooltip"] = isNewVisible ? Resource.NewToolTooltip : string.Empty;
                dict["StatusImageSource"] = "/MiviNorClientImageResources;component/New.png";

                dict["BestFitImageSource"] = "/MiviNorClientImageResources;component/BestFit.png";
                dict["IsBestFitVisible"] = toolItemViewModel.IsBestFit;
                dict["BestFitTooltip"] = Resource.BestFitToolTip;
            }
        }
	
	    /// <summary>
	    /// A group with no ToolItem takes its library type from its first child that has one. Both
	    /// MyShopping and MyWorkshop show the same image and tooltip. Any other type only sets
	    /// IsToolLibraryVisible.
	    /// </summary>
	    private static void SetupToolLibrary(IDictionary<string, object> dict, ToolItemViewModel toolItemViewModel)
	    {
	        if (ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>().IsMyToolsLibraryFeatureEnabled) 
	        {
                var toolLibraryType = ToolLibraryType.Unknown;
                if (toolItemViewModel.ToolItem != null)
                {
                    toolLibraryType = toolItemViewModel.ToolLibraryType;
                }
                else if(toolItemViewModel.Items != null && toolItemViewModel.Items.Any())
                {
                    var toolItemWithParentGroupViewModel = toolItemViewModel.Items.FirstOrDefault(item => item.ToolItem != null);
                    if (toolItemWithParentGroupViewModel != null)
                    {
                        toolLibraryType = toolItemWithParentGroupViewModel.ToolLibraryType;
                    }
                }
                dict["IsToolLibraryVisible"] = toolLibraryType != ToolLibraryType.Unknown;
                switch (toolLibraryType)
                {
                    case ToolLibraryType.MyShopping:
                    case ToolLibraryType.MyWorkshop:
                        dict["ToolLibraryImageSource"] = "/MiviNorClientImageResources;component/MyShop.png";
                        dict["ToolLibraryToolTip"] = Resource.MyWorkshop;
                        // The column starts hidden and stays visible for the rest of this build
                        // once any row belongs to a library. This dereferences the column created
                        // by AddArtworkViewColumns.
                        _toolLibraryColumn.IsVisible = true;
                        break;
                    case ToolLibraryType.Unknown:
                        dict["ToolLibraryImageSource"] = null;
                        dict["ToolLibraryToolTip"] = string.Empty;
                        break;
                }
	        } 
	    }

	    /// <summary>
	    /// If the parent is both a tool item and an assembly node, the assembly node's Items are
	    /// used because that check comes second. Any other model gets an empty child collection.
	    /// </summary>
	    private static ObservableCollection<object> AddChildren(RadTreeListView listView, KeyValueModel parent, List<PropId> columns)
		{
			var items = new ObservableCollection<object>();
			IEnumerable<KeyValueModel> targetItems = null;
			var item = parent as ToolItemViewModel;

			if (item != null)
			{
                targetItems = item.Items;
			}

			var assemblyViewModel = parent as AssemblyNodeViewModel;
			if (assemblyViewModel != null)
			{
			    targetItems = assemblyViewModel.Items;
			}

			if (targetItems != null)
			{
                // The sequence is materialized once so that checking for children and building
                // them do not enumerate it twice.
                var asArray = targetItems as KeyValueModel[] ?? targetItems.ToArray();
                if (!HasAnyChildren && asArray.Any())
                {
                    HasAnyChildren = true;                    
                }

                return GetHierarchicalItems(listView, asArray, columns);
			}

            return items;
		}

        private static string GetGradeToolTip(KeyValueModel kvm, PropId gradeKey)
        {
            if (kvm.ModelProperties.Keys.Any(key => key == gradeKey))
            {
                return kvm.ModelProperties[gradeKey];
            }
            return null;
        }

		/// <summary>
		/// The special cases must match GetNormalizedColumnHeader's first cases so that a column's
		/// binding and its header describe the same key.
		/// </summary>
		private static string GetNormalizedColumnName(PropId propId)
		{
			if (propId == PropId.MaterialDescription)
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

            var propName = propId.ToString();
            foreach (var invalidColumnCharacter in InvalidColumnCharacters)
            {
                propName = propName.Replace(invalidColumnCharacter.ToString(CultureInfo.InvariantCulture), String.Empty);
            }

            return propName;
		}

        /// <summary>
        /// Checked in this fixed order, then the view model's property names if the entry is
        /// non-blank, then the key's own text.
        /// </summary>
        private static string GetNormalizedColumnHeader(PropId key, ClientBrandingItem brandingItem, IDictionary<PropId, string> propertyNames)
        {
            if (key == PropId.MaterialDescription)
            {
                return Resource.Grade;
            }

            if (PropertyUtil.IsCatalogProperty(key))
            {
                return brandingItem.CatalogNumber;
            }

	        if (key == PropId.Description)
	        {
	            return Resource.Description;
	        }

            if (key == PropId.Order)
            {
                return brandingItem.OrderNumber;
            }

            if (key == PropId.CustomerPartNumber)
            {
                return Resource.CustomerPartNumber;
            }

	        if (key == PropId.CustomToolConfiguration)
	        {
	            return Resource.Configure;
	        }

            if (propertyNames != null && propertyNames.ContainsKey(key) && !string.IsNullOrWhiteSpace(propertyNames[key]))
            {
                return propertyNames[key];
            }

            return key.ToString();
        }

		private static void SetupMaterialDataTemplate(RadTreeListView listView, string templateName, string headerName)
		{
			var materialColumn = new GridViewDataColumn { CellTemplate = listView.FindResource(templateName) as DataTemplate, Header = headerName, IsSortable = false };
			listView.Columns.Add(materialColumn);
		}

		private static void SetInitialSelection(RadTreeListView listView)
		{
			// Only top-level rows are considered. If every row wraps an AddRelatedItemViewModel,
			// the selection is left unchanged.
			foreach (var targetGridDataRowItem in listView.ItemsSource as IEnumerable<object>)
			{
				if (!(((IDictionary<string, object>)targetGridDataRowItem)["Model"] is AddRelatedItemViewModel))
				{
					listView.SelectedItem = targetGridDataRowItem;
					return;
				}						
			}
		}

        /// <summary>
        /// Columns are the union of the top-level models' keys in first-seen order, since Distinct
        /// keeps the first occurrence. Index, UseLength and UseDiameter are left out.
        /// </summary>
        private static List<PropId> GetColumns(IEnumerable<KeyValueModel> targetItems)
        {
            var columnsToHide = new List<PropId> { PropId.Index, PropId.UseLength, PropId.UseDiameter};
            var columns = targetItems.SelectMany(param => param.ModelProperties.Keys).Where(q => !columnsToHide.Contains(q)).Select(g => g).Distinct();
            return columns.ToList();
        }

	    /// <summary>
	    /// Looks only at top-level models and their direct Items. The first new or best-fit tool
	    /// item ends the search.
	    /// </summary>
	    private static bool ShowStatusColumn(IEnumerable<KeyValueModel> models)
	    {
	        foreach (var kvm in models)
	        {
	            var toolItemViewModel = kvm as ToolItemViewModel;
	            if (toolItemViewModel != null)
	            {
	                if ((toolItemViewModel.ToolItem != null && toolItemViewModel.ToolItem.IsNew()))
	                {
	                    return true;
	                }

	                if (toolItemViewModel.Items.Any(x => x.ToolItem != null && x.ToolItem.IsNew()))
	                {
	                    return true;
	                }

	                if (toolItemViewModel.IsBestFit)
	                {
	                    return true;
	                }
	            }
	        }

	        return false;
	    }
	}
}
