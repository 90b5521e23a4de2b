// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// ToolProduct.svc — a brand's product tree, built from the nodes and items of catalogue.xml.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MiviNor.DataContracts.Filters;
using MiviNor.DataContracts.QuickSearch;
using MiviNor.DataContractsInterface.QuickSearch;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Oav;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNorServer
{
    public static class ToolProductService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("ToolProduct", "GetToolProductTree", call =>
            {
                state.RequireSession(call);
                return ProductTree(catalogue, call.Arg(MiviNor.Common.Core.ArgumentNames.RootName));
            });
            router.Add("ToolProduct", "ListTreeNodeCounts", call =>
            {
                state.RequireSession(call);
                var items = Matching(catalogue, call);
                // Every node below the asked ones, each with the count of matching items under it.
                return Ids(call.Arg("withinNodeIds")).SelectMany(id => NodesUnder(catalogue, id)).Select(n => new ToolProductTreeNodeCount
                    { ObjectId = n.Id, NodeType = NodeType.Node, ToolItemCount = ItemsUnder(catalogue, n.Id).Count(items.Contains) }).ToList();
            });
            // The entries the catalogue marks new="true" (nodes and items) of the asked brand.
            router.Add("ToolProduct", "GetNewToolObjectIds", call =>
            {
                state.RequireSession(call);
                var brands = Brands(call);
                return catalogue.Nodes.Concat(catalogue.Items).Where(e => brands.Contains(e.Brand) && e.Values.GetValueOrDefault("new") == "true").Select(e => e.Id).ToList();
            });
            router.Add("ToolProduct", "GetGroupedFiltersInformationExt", call =>
            {
                state.RequireSession(call);
                return Filters(catalogue, call.Read<GetGroupedFiltersInformationContext>());
            });
            // The values and counts of the filters the client asks them for, as the grouped filters give them.
            router.Add("ToolProduct", "GetFilterValuesAndCounts", call =>
            {
                state.RequireSession(call);
                var context = call.Read<GetGroupedFiltersInformationContext>();
                var asked = context.FilterContext.GroupStates.GroupStates.SelectMany(g => g.FilterStates).Where(f => f.RequestRangeValuesAndToolsCounts).Select(f => f.FilterPropertyId).ToList();
                return new UnitsBasedFilters { UnitsBasedFilterList = Filters(catalogue, context).FilterGroups.SelectMany(g => g.Filters).SelectMany(f => f.UnitsBasedFilters).Where(u => asked.Contains(u.FilterPropertyId)).ToList() };
            });
            router.Add("ToolProduct", "ListNodeCalloutValuesForChildren", call =>
            {
                state.RequireSession(call);
                return Callouts(catalogue, call.Read<ListNodeCalloutValuesForChildrenContext>());
            });
            // The nodes whose name, and the items whose part number or description, hold the search text.
            router.Add("ToolProduct", "QuickSearch", call =>
            {
                state.RequireSession(call);
                var text = System.Uri.UnescapeDataString(call.Arg(MiviNor.Common.Core.ArgumentNames.SearchString) ?? "").Trim();
                if (text.Length == 0)
                    throw ServiceFault.Argument("searchString", "No search text is given.");
                var brands = Brands(call);
                var where = "[QuickSearch] in ('" + text.Replace("'", "''") + "')";
                return new QuickSearchResult
                {
                    Nodes = catalogue.Nodes.Where(n => n.ParentId != 0 && brands.Contains(n.Brand) && n.Name.Contains(text, System.StringComparison.OrdinalIgnoreCase))
                        .Select(n => (IQuickSearchNodeResult)new QuickSearchNodeResult { ObjectId = n.Id, Description = n.Name, IsTerminalNode = catalogue.Nodes.All(c => c.ParentId != n.Id) }).ToList(),
                    Products = catalogue.Items.Where(i => brands.Contains(i.Brand) && Passes(catalogue, i, where)).Select(i => (IQuickSearchProductResult)new QuickSearchProductResult
                    {
                        ObjectId = i.Id, OrderNumber = i.Values.GetValueOrDefault("partNumber"), ISOCatalogNumber = i.Values.GetValueOrDefault("partNumber"),
                        ModuleObjectId = i.ParentId, ModuleDescription = catalogue.Nodes.First(n => n.Id == i.ParentId).Name, IsActive = i.Values.GetValueOrDefault("obsolete") != "true",
                        // The client reads any value given as "has a replacement"; an item without one is answered with none.
                        HasReplacement = i.Values.ContainsKey("replacement") ? true : null
                    }).ToList()
                };
            });
            // The replacements the catalogue names for an assembly's item (its "replacement" ids), each fitting where it is.
            router.Add("ToolProduct", "FindToolReplacements", call =>
            {
                var request = call.Read<GetReplacementItemsContext>();
                lock (state)
                {
                    var user = state.RequireUser(call);
                    var item = state.ToolAssemblies.Where(a => a.Owner == user).SelectMany(a => a.Items).FirstOrDefault(i => i.Id == request.ReplacingAssemblyItemInfo?.Id)
                        ?? throw ServiceFault.Argument("ReplacingAssemblyItemInfo", "There is no tool item " + request.ReplacingAssemblyItemInfo?.Id + " in your assemblies.");
                    var entry = catalogue.Items.First(i => i.Id == item.ObjectId);
                    return new ToolProductReplacements
                    {
                        ConnectableReplacements = Ids(entry.Values.GetValueOrDefault("replacement")).Select(id => catalogue.Items.First(i => i.Id == id))
                            .Select(r => (IParentChildObject)new ParentChildObject { ObjectId = r.Id, ParentObjId = r.ParentId }).ToList(),
                        NonConnectableReplacements = new List<IParentChildObject>()
                    };
                }
            });
            // No class of the preferred-items contract exists on the client, so none can be written: the reply is empty (no preferred items).
            router.Add("ToolProduct", "GetPreferredToolObjectIds", call => { state.RequireSession(call); return null; });
            // Customer part numbers and inventory items of a node's products: the stand-in keeps neither, and no class of the
            // contract exists on the client, so the reply is empty (none).
            router.Add("ToolProduct", "GetNodeMutableValuesForChildren", call => { state.RequireSession(call); return null; });
            // An item's model files: its documents that are 3D models (.stp), each served by File.svc under its file id.
            router.Add("ToolProduct", "ListObjectFiles", call =>
            {
                state.RequireSession(call);
                var objectId = call.Long(MiviNor.Common.Core.ArgumentNames.ObjectId);
                return new ObjectFilesInfo
                {
                    ObjectId = objectId,
                    FilesInformation = FileService.Documents(catalogue).Where(d => d.Item.Id == objectId && System.IO.Path.GetExtension(d.Path) == ".stp")
                        .Select(d => (IObjectFileInformation)new ObjectFileInformation { FileId = d.FileId, FileName = d.Path, FileType = FileType.STP, ModelDimension = ModelDimension._3D }).ToList()
                };
            });
        }

        /// <summary>The tree under the brand root of that name: every node below it, with its count of items.</summary>
        public static ToolProductTree ProductTree(Catalogue catalogue, string rootName)
        {
            var root = catalogue.Nodes.FirstOrDefault(n => n.ParentId == 0 && n.Brand.ToString() == rootName)
                ?? throw ServiceFault.Argument("rootName", "There is no product tree named '" + rootName + "'.");
            var nodes = new List<CatalogueEntry> { root };
            for (int i = 0; i < nodes.Count; i++)
                nodes.AddRange(catalogue.Nodes.Where(n => n.ParentId == nodes[i].Id));
            return new ToolProductTree
            {
                RootNodeId = root.Id,
                LastModifiedUtc = catalogue.LoadedUtc,
                ParentToChild = nodes.Where(n => n != root).Select(n => (IObjectIdPair)new ObjectIdPair { FirstId = n.ParentId, SecondId = n.Id }).ToList(),
                Nodes = nodes.Select(n => (IToolProductTreeNode)new ToolProductTreeNode
                {
                    ObjectId = n.Id,
                    NodeName = n.Name,
                    NodeNameEnglish = n.Name,
                    NodeNameUnique = n.Name,
                    ExtendedNodeName = n.Name,
                    NodeType = NodeType.Node,
                    IsTerminalNode = catalogue.Nodes.All(c => c.ParentId != n.Id),
                    ToolItemCount = ItemsUnder(catalogue, n.Id).Count(),
                    LogicalChildren = catalogue.Nodes.Where(c => c.ParentId == n.Id).Select(c => c.Id).ToList()
                }).ToList()
            };
        }

        /// <summary>The items of a node and of every node below it.</summary>
        public static IEnumerable<CatalogueEntry> ItemsUnder(Catalogue catalogue, long nodeId) =>
            catalogue.Items.Where(i => i.ParentId == nodeId)
                .Concat(catalogue.Nodes.Where(n => n.ParentId == nodeId).SelectMany(n => ItemsUnder(catalogue, n.Id)));
   
        public static IEnumerable<CatalogueEntry> NodesUnder(Catalogue catalogue, long nodeId) =>
            catalogue.Nodes.Where(n => n.ParentId == nodeId).SelectMany(n => new[] { n }.Concat(NodesUnder(catalogue, n.Id)));

        /// <summary>A list argument as the client's QueryStringBuilder wrote it ('1,2,3').</summary>
        public static List<long> Ids(string list) =>
            (list ?? "").Split(',', System.StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();

        /// <summary>The brands of the call's query context.</summary>
        public static List<Brand> Brands(Call call) => Ids(call.Arg(MiviNor.Common.Core.ArgumentNames.BrandList)).Select(b => (Brand)b).ToList();

        /// <summary>The items of the call's brands that pass its queryString filter.</summary>
        public static HashSet<CatalogueEntry> Matching(Catalogue catalogue, Call call)
        {
            var brands = Brands(call);
            var where = call.Arg(MiviNor.Common.Core.ArgumentNames.QueryString);
            return new HashSet<CatalogueEntry>(catalogue.Items.Where(i => (brands.Count == 0 || brands.Contains(i.Brand)) && Passes(catalogue, i, where)));
        }

        /// <summary>The item's value of a property: the item attribute its definition names, else the attribute of its name in camel case.</summary>
        public static string Value(CatalogueEntry property, CatalogueEntry item) =>
            item.Values.GetValueOrDefault(property.Values.GetValueOrDefault("item") ?? char.ToLowerInvariant(property.Name[0]) + property.Name.Substring(1));

        /// <summary>The item's value of a property in the units asked for: a length the catalogue holds in millimetres is given in inches (to 4 places) for Imperial.</summary>
        public static string Value(CatalogueEntry property, CatalogueEntry item, Units? units) =>
            units == Units.Imperial && property.Values.GetValueOrDefault("units") == "mm" && decimal.TryParse(Value(property, item), NumberStyles.Float, CultureInfo.InvariantCulture, out var mm)
                ? System.Math.Round(mm / 25.4m, 4).ToString(CultureInfo.InvariantCulture) : Value(property, item);

        /// <summary>
        /// Whether the item passes a where clause as the client's filters write it, clauses joined by " AND ":
        /// "[70] = 10", "[70] in (6, 10)", "[70] &lt;= 10", "[70] &gt;= 10", "[70] Between 6 and 12" (operators in any case), "10 between [70,L] and [70,H]",
        /// "[QuickSearch] in ('text')" (part number, description or name containing the text). "All" or none passes all.
        /// </summary>
        public static bool Passes(Catalogue catalogue, CatalogueEntry item, string where)
        {
            if (string.IsNullOrWhiteSpace(where) || where == MiviNor.Client.Serializable.Types.QueryString.AllString)
                return true;
            foreach (var clause in where.Split(" AND "))
            {
                var m = Regex.Match(clause.Trim(), @"^(?:(?<v>[-\d.]+) between \[(?<id>\d+),L\] and \[\k<id>,H\]|\[(?<id>\w+)\] (?<op>in all|in|=|≈|<=|>=|between) \(?(?<vs>.*?)\)?)$", RegexOptions.IgnoreCase);
                if (!m.Success)
                    throw ServiceFault.Argument("queryString", "The clause '" + clause + "' cannot be read.");
                var values = (m.Groups["v"].Success ? m.Groups["v"].Value : m.Groups["vs"].Value)
                    .Split(new[] { ",", " and " }, System.StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim().Trim('\'').Replace("''", "'")).ToList();
                if (m.Groups["id"].Value == "QuickSearch")
                {
                    if (!values.All(v => new[] { "partNumber", "description", "name" }.Any(a => item.Values.GetValueOrDefault(a)?.Contains(v, System.StringComparison.OrdinalIgnoreCase) == true)))
                        return false;
                    continue;
                }
                var property = catalogue.PropertyEntries.FirstOrDefault(p => p.Id.ToString() == m.Groups["id"].Value);
                var value = property == null ? null : Value(property, item);
                if (value == null)
                    return false;
                int Compare(string v) => decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var a) && decimal.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var b)
                    ? a.CompareTo(b) : string.Compare(value, v, System.StringComparison.OrdinalIgnoreCase);
                bool passes = m.Groups["op"].Value.ToLowerInvariant() switch
                {
                    "<=" => Compare(values[0]) <= 0,
                    ">=" => Compare(values[0]) >= 0,
                    "between" => Compare(values[0]) >= 0 && Compare(values[values.Count - 1]) <= 0,
                    _ => values.Any(v => Compare(v) == 0)
                };
                if (!passes)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The values of a node's items (the given ones, else those under it that pass the query string) for the product table:
        /// one column per catalogue property some of them carry.
        /// </summary>
        public static NodeObjectPropertyValues Callouts(Catalogue catalogue, ListNodeCalloutValuesForChildrenContext context)
        {
            var node = catalogue.Nodes.FirstOrDefault(n => n.Id == context.WithinNodeId)
                ?? throw ServiceFault.Argument("withinNodeId", "There is no node " + context.WithinNodeId + ".");
            var items = ItemsUnder(catalogue, node.Id).Where(i => context.ToolItemIds?.Contains(i.Id) ?? Passes(catalogue, i, context.QueryString)).ToList();
            var columns = catalogue.PropertyEntries.Where(p => items.Any(i => Value(p, i) != null)).ToList();
            return new NodeObjectPropertyValues
            {
                NodeId = node.Id,
                NodeName = node.Name,
                Properties = columns.Select(p => (PropId)p.Id).ToList(),
                PropertiesExt = columns.ToDictionary(p => (PropId)p.Id, p => (ITypedPropertyExt)new TypedPropertyExt { TypedProperty = catalogue.Properties.First(t => t.PropertyId == (PropId)p.Id) }),
                PropertyCallouts = new Dictionary<PropId, string>(),
                PropertyToolTips = new Dictionary<PropId, string>(),
                // In the units the query asks for.
                ObjectPropertyValues = items.SelectMany(i => columns.Where(p => Value(p, i) != null).Select(p => (IObjectPropertyValue)new ObjectPropertyValue
                {
                    ObjectId = i.Id, PropertyId = (PropId)p.Id, StringValue = Value(p, i, context.QueryContextFields?.Unit),
                    NumericValue = decimal.TryParse(Value(p, i, context.QueryContextFields?.Unit), NumberStyles.Float, CultureInfo.InvariantCulture, out var number) && catalogue.Properties.First(t => t.PropertyId == (PropId)p.Id).PropertyType != PropertyType.String ? number : null
                })).ToList(),
                ProductImagePropertyValues = new List<IObjectPropertyValue>(), NodeMcTypes = new List<INodeMcTypeInfo>(), ModuleArtTools = new List<string>(),
                Applications = new List<KeyValuePair<string, int>>(), GradeMaterialGroupInfo = new List<IGradeMaterialGroupInfo>(), Footnotes = new List<string>(),
                ProductsToFlag = new Dictionary<ProductFlag, List<long>>(), CustomerPartNumbers = new Dictionary<long, ICustomerPartNumbersInfo>(), ProductsInInventory = new List<long>(),
                ProductBrands = new List<KeyValuePair<string, int>> { new KeyValuePair<string, int>(node.Brand.ToString(), (int)node.Brand) },
                // An item's part number is the number it is ordered by.
                PublisherPropertyMapping = new Dictionary<PropId, PropId> { [PropId.AlternateOrderNumber] = PropId.PartNumber },
                // The items' documents ("file:description", comma-separated), each with the default icon of its file type.
                AdditionalDocuments = items.SelectMany(i => i.Values.GetValueOrDefault("documents", "").Split(',', System.StringSplitOptions.RemoveEmptyEntries).Select(d => d.Split(':'))
                    .Select(d => (IAdditionalDocument)new AdditionalDocument { ObjectId = i.Id, BrandId = (short)i.Brand, DocVirtualPathName = d[0], Description = d.ElementAtOrDefault(1),
                        IconVirtualPathName = System.IO.Path.GetExtension(d[0]).TrimStart('.') + ".png", IsDefaultIcon = true })).ToList(),
                ProductDescriptionBullets = new Dictionary<long, List<string>>(), CanBePurchased = new List<long>()
            };
        }

        /// <summary>
        /// The filters offered for a node's items (or the given items): one per property with a filter group whose value
        /// some of them carry, each value with the count of items that pass the other active filters and have it.
        /// </summary>
        public static GroupedFiltersInformation Filters(Catalogue catalogue, GetGroupedFiltersInformationContext context)
        {
            var brands = context.QueryContextFields?.Brands ?? new List<Brand>();
            var items = (context.NodeId != null ? ItemsUnder(catalogue, context.NodeId.Value) : catalogue.Items.Where(i => context.ToolItems?.Contains(i.Id) == true))
                .Where(i => brands.Count == 0 || brands.Contains(i.Brand))
                .Where(i => Passes(catalogue, i, context.FilterContext?.QuickSearchString is { Length: > 0 } text ? "[QuickSearch] in ('" + text.Replace("'", "''") + "')" : null)).ToList();
            var states = (context.FilterContext?.GroupStates?.GroupStates ?? new List<ClientFilterGroupState>()).SelectMany(g => g.FilterStates ?? new List<ClientFilterState>()).ToList();
            var active = states.Where(f => f.IsActive && f.CurrentValue?.Count > 0).ToList();
            // An active filter's clause under its operator (≤, ≥, between); an equality lists its values.
            string Clause(ClientFilterState f) => "[" + (int)f.FilterPropertyId + "] " + (f.CurrentOperator is "<=" or ">=" || "between".Equals(f.CurrentOperator, System.StringComparison.OrdinalIgnoreCase) ? f.CurrentOperator : "in") + " (" + string.Join(", ", f.CurrentValue.Select(v => v.NumericValue?.ToString(CultureInfo.InvariantCulture) ?? v.StringValue)) + ")";
            var offered = catalogue.PropertyEntries.Where(p => p.Values.ContainsKey("filter") && items.Any(i => Value(p, i) != null)).ToList();
            return new GroupedFiltersInformation
            {
                FilterGroups = offered.GroupBy(p => p.Values["filter"]).Select(g => (IFilterGroup<IUnitsBasedFilter>)new FilterGroup
                {
                    GroupName = g.Key,
                    IsExpanded = true,
                    Filters = g.Select(p =>
                    {
                        var current = active.FirstOrDefault(f => (int)f.FilterPropertyId == p.Id);
                        var others = string.Join(" AND ", active.Where(f => f != current).Select(Clause));
                        var values = items.Where(i => Passes(catalogue, i, others)).Select(i => Value(p, i)).Where(v => v != null)
                            .Select(v => decimal.Parse(v, CultureInfo.InvariantCulture)).GroupBy(v => v).OrderBy(v => v.Key).ToList();
                        var all = items.Select(i => Value(p, i)).Where(v => v != null).Select(v => decimal.Parse(v, CultureInfo.InvariantCulture)).ToList();
                        return (IFilterInformation<IUnitsBasedFilter>)new FilterInformation
                        {
                            SelectType = FilterSelectType.ShowCount,
                            Operations = new List<string> { nameof(FilterSelectType.Equals), nameof(FilterSelectType.LessThanOrEqual), nameof(FilterSelectType.GreaterThanOrEqual), nameof(FilterSelectType.Between) },
                            SpecialType = PropertySpecialType.Unknown,
                            IsActive = current != null,
                            IsApplicable = true,
                            CurrentOperator = current?.CurrentOperator,
                            UnitsBasedFilters = new List<IUnitsBasedFilter>
                            {
                                new UnitsBasedFilter
                                {
                                    Units = Units.Either, FieldUnits = p.Values.GetValueOrDefault("units"), FilterPropertyId = (PropId)p.Id, Name = p.Name,
                                    PropertyType = PropertyType.Decimal, LowValue = all.Min(), HighValue = all.Max(), ValuesInformationIsPartial = false,
                                    ValuesInformation = values.Select(v => (IPropertyValueInformation)new PropertyValueInformation { NumericValue = v.Key, StringValue = v.Key.ToString(CultureInfo.InvariantCulture), ToolItemCount = v.Count(), DistinctToolItemCount = v.Count() }).ToList(),
                                    CurrentValueInformation = current?.CurrentValue.Cast<IPropertyValueInformationBase>().ToList()
                                }
                            }
                        };
                    }).ToList()
                }).ToList()
            };
        }
    }
}
