/*
 * Builds the data model for a product page from the tool product service. CreateModel fetches the
 * tree node and property values for one item, turns each returned item into a ProductItem, and
 * fills in its grade, model key and material groups. The products are then laid out as spreadsheet
 * rows, either plain rows or a parent row with hidden child rows when several items share a model
 * key. The description HTML, images, application icons and navigation bar are added alongside. The
 * row builders read _itemBase, so they depend on CreateModel having stored the current item first.
 */
using JetBrains.Annotations;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.DrateDex.Property;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.Serializable.Api;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.DalExtensions;
using MiviNor.WPFControls.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    /// <summary>
    /// Instance state is limited to the injected services plus the item of the latest CreateModel
    /// call, and a static material cache is shared by all instances.
    /// </summary>
    public class ProductViewPresenterJson
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly NavigationBarModelProducer _navigationBarModelProducer;
        private readonly ISession _session;
        private readonly IMiviNorClient _toolSelectionClient;
        /// <summary>
        /// This property supplies each product's Grade, and it is treated specially in composite
        /// rows. A product list in which no item has it skips all material-group work.
        /// </summary>
        private const PropId GradePropertyId = PropId.HiddenAbbreviation;
        /// <summary>
        /// Set at the start of CreateModel and read by the row builders as the ParentId of every
        /// row they create.
        /// </summary>
        private ItemBase _itemBase;

        /// <summary>
        /// Returned as FirstImage when the tree node yields no form image; NoArtworkImage plays the
        /// same role for SecondImage.
        /// </summary>
        public const string NoProductImage = "";
        public const string NoArtworkImage = "";
        /// <summary>
        /// Static cache behind AllMaterialDescriptions, filled on first access and then shared for
        /// the life of the process.
        /// </summary>
        private static IList<IMaterialDescription> _allMaterialDescriptions;

        public ProductViewPresenterJson(IMiviNorClient toolSelectionClient, IWorkflowAggregator workflowAggregator, ISession session,
            NavigationBarModelProducer navigationBarModelProducer)
        {
            _workflowAggregator = workflowAggregator;
            _navigationBarModelProducer = navigationBarModelProducer;
            _session = session;
            _toolSelectionClient = toolSelectionClient;
        }

        /// <summary>
        /// Each step feeds the next: the products list is built, given grades and model keys, given
        /// material groups, and then turned into the spreadsheet. The spreadsheet and icons are
        /// computed eagerly and only wrapped in Lazy tasks for the model.
        /// </summary>
        public ProductViewPresenterBase.Model CreateModel(BrandedItem item, IGroupedFilters filters = null, Units? units = null)
        {
            _itemBase = item;
            // The tree node provides the description bullets, secondary name, images, title and
            // navigation bar used below.
            var compleatTreeNode = _toolSelectionClient.ToolProductServiceClient.FindTreeNode(item);
            // An explicit units argument wins; otherwise the user's preferred base unit is used
            // for property values.
            var unitValue = units ?? _session.Info.User.Preferences.BaseUnit;
            var result = _toolSelectionClient.ToolProductServiceClient.FindProperties(item, item.Brand, _workflowAggregator.ApplicationSettings,
                unitValue, filters: filters); 

            // These properties are dropped from every product before headers and cells are built,
            // so they never become spreadsheet columns. LoadGradesByConsumingOriginalRequest still
            // reads the unfiltered values in result.
            var columnsToHide = new List<PropId> { (PropId)FixedProperties.WorkpieceMaterial, (PropId)FixedProperties.Object_Type, (PropId)FixedProperties.Subtype };
            // There is one ProductItem per key of PropertiesValues, and each keeps its properties
            // in the order returned. Headers later come from the first product only, so column
            // positions assume every product lists the same properties in the same order.
            var products = result.PropertiesValues.Select(x => new ProductViewPresenterBase.ProductItem
            {
                Item = x.Key,
                Properties = x.Value.Where(z => !columnsToHide.Contains(z.Key)).Select(z => new ProductViewPresenterBase.PropertyInfo
                {
                    PropertyId = z.Key,
                    PropertyName = KeyValueListToRadTreeListViewSourceHelper.GetNormalizedColumnHeader(z.Key, _workflowAggregator.DalBranding.SelectedBrand, result.PropertyNames),
                    PropertyValue = z.Value
                }).ToList()

            }).ToList();


            // If it is a legacy item (NavigationalItem), we display the TXT Grade that identifies it. (Hidden prop 1720)
            // If it is a regular item (ToolItem), we get the value for the properties (Hidden prop 1712)
            // If the Hidden prop 1712 is null, we get the 'View ID'. (Hidden prop 1714)
            products.ForEach(x =>
            {
                // FirstOrDefault leaves Grade null when the property is absent, and a null Grade
                // on every product turns off the material columns.
                x.Grade = x.Properties.Where(z => z.PropertyId == GradePropertyId)
                    .Select(z => z.PropertyValue).FirstOrDefault();
                // Products whose model keys are equal are merged into one composite group in
                // CreateSpreadSheetModel; a null key keeps a product on its own row.
                x.ModelKey = x.Properties.Where(z => z.PropertyId == PropId.HiddenProductKey).Select(z => z.PropertyValue).FirstOrDefault()
                             ?? x.Properties.Where(z => z.PropertyId == PropId.ViewId).Select(z => z.PropertyValue).FirstOrDefault();
            });
            // Must run before CreateSpreadSheetModel, which reads PrimaryMaterials and
            // AdditionalMaterials when building the material cells.
            LoadGradesByConsumingOriginalRequest(products, result);
            
            // Reads _itemBase, which was set at the top of this method.
            var gradeCollection = CreateSpreadSheetModel(products);
            
            // Entries are grouped by value, so several entries with the same value produce a
            // single icon. The icon uses the first entry's key as its description and the group
            // value to resolve the image path for the brand.
            var applicationIcons = result.ApplicationPropertiesValues == null
                ? new List<ProductViewPresenterBase.ApplicationInfo>()
                : result.ApplicationPropertiesValues.GroupBy(x => x.Value).Select(x => new ProductViewPresenterBase.ApplicationInfo
                {
                    Description = x.First().Key,
                    Image = ImagePathProvider.Instance.GetImagePath(x.Key, item.Brand)
                }).ToList();

            // For example, two bullets and one footnote produce three list items in that order.
            var content = new List<string>();
            // The description is made of the description bullets followed by the footnotes.
            if (compleatTreeNode.DescriptionBullets != null)
            {
                content.AddRange(compleatTreeNode.DescriptionBullets);
            }

            if (result.Footnotes != null && result.Footnotes.Any())
            {
                content.AddRange(result.Footnotes);
            }

            // The secondary node name, when present, is rendered in bold before the list.
            var description = ConvertDescriptionToHtml(content, ((ClientTreeNode)compleatTreeNode)?.SecondaryNodeName);

            // The units changer is built from the leaf item with the same ID as the shown item
            // under the current brand.
            return new ProductViewPresenterBase.Model(_session, new ProductViewUnitsChangerDefault(_workflowAggregator, _session, TreeItemHelper.LeafItemFromId(item.ID, _workflowAggregator.CurrentBrand)))
            {
                // Spreadsheet information
                SpreadSheetViewModel = new Lazy<Task<SpreadSheetModel>>(() => gradeCollection.FromResult()),
                ApplicationIcons = new Lazy<Task<List<ProductViewPresenterBase.ApplicationInfo>>>(() => applicationIcons.FromResult()),

                // Labels and content
                Description = description,
                FirstImage = compleatTreeNode.With(x => x.ImageTypeToId.GetImage(item.Brand, NodeImageType.FormImage)) ?? NoProductImage,
                AllImages = compleatTreeNode.With(x => x.ImageTypeToId.GetImages(item.Brand, NodeImageType.FormImage)) ?? new List<string>(),
                SecondImage = compleatTreeNode.With(x => x.ImageTypeToId.GetImage(item.Brand, NodeImageType.ProductArtwork, NodeImageType.KeyImage)) ?? NoArtworkImage,
                Title = compleatTreeNode.With(x => x.NodeName),
                NavigationBarModel = GetNavigationModel(compleatTreeNode),
                Filters = null
            };
        }

        /// <summary>
        /// Fills each product's two material lists from the full, unfiltered property values.
        /// Primary comes from Catalog_FormFeatures and additional from FormUse_NoncuttingMaterial.
        /// </summary>
        internal static void LoadGradesByConsumingOriginalRequest(List<ProductViewPresenterBase.ProductItem> products,
            INodeCallOutChildrenProperties result)
        {
            // if grade property is unavailable, don't even bother loading these grades
            var isGradePropertyAvailable =IsGradePropertyAvailable(products);
            // When no product has a grade, the material lists are left unset, and
            // CreateSpreadSheetModel reaches the same verdict and adds no material columns.
            if (!isGradePropertyAvailable)
            {
                return;
            }

            foreach (var productItem in products)
            {
                // The indexer is keyed by the same item objects that the products were created
                // from, so each lookup finds its entry.
                var properties = result.PropertiesValues[productItem.Item];
                // FirstOrDefault on a key-value sequence yields a default pair whose Value is null
                // when the property is missing, hence the null checks below.
                var firstChoice = properties.FirstOrDefault(x => x.Key == PropId.Catalog_FormFeatures);
                var secondChoice = properties.FirstOrDefault(x => x.Key == PropId.FormUse_NoncuttingMaterial);

                var primaryMaterials = firstChoice.Value != null? ExtractMaterialsFromString(firstChoice.Value): new Dictionary<string, string>();
                var additionalMaterials = secondChoice.Value != null ? ExtractMaterialsFromString(secondChoice.Value) : new Dictionary<string, string>();

                // Every known material group gets an entry, whether or not the product has it. A
                // group is active when its letter appears in the parsed codes, and it carries that
                // letter's codes, for example "P1,P2". Both lists therefore have the same length
                // and order for every product.
                productItem.PrimaryMaterials = AllMaterialDescriptions.Select(x => new MaterialItem(
                    x.MaterialGroup,
                    primaryMaterials.Keys.Contains(x.MaterialGroup),
                    null,
                    primaryMaterials.TryGetValueOrDefault(x.MaterialGroup))).ToList();

                productItem.AdditionalMaterials = AllMaterialDescriptions.Select(x => new MaterialItem(
                    x.MaterialGroup,
                    additionalMaterials.Keys.Contains(x.MaterialGroup),
                    null,
                    additionalMaterials.TryGetValueOrDefault(x.MaterialGroup))).ToList();
            }
        }

        /// <summary>
        /// Virtual so that derived presenters can supply a different navigation bar for the node.
        /// </summary>
        protected virtual NavigationBarModel GetNavigationModel(ClientToolProductTreeNode node)
        {
            return _navigationBarModelProducer.GetNavigationModel(node, true);
        }

        /// <summary>
        /// Produces an optional bold heading followed by an unordered list. An empty sequence still
        /// yields an empty list element.
        /// </summary>
        private string ConvertDescriptionToHtml(IEnumerable<string> descriptionBullets, string secondaryName)
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(secondaryName))
            {
                sb.AppendFormat("<b>{0}</b>", secondaryName);
            }
            sb.Append("<ul>");
            foreach (var bullet in descriptionBullets)
            {
                sb.AppendFormat("<li>{0}</li>", bullet);
            }
            sb.Append("</ul>");
            return sb.ToString();
        }

        /// <summary>
        /// Only called with a group of two or more items, so First always finds an element. Returns
        /// the parent row first, followed by one hidden child row per item.
        /// </summary>
        private List<SpreadSheetRow> CreateRowsForCompositeProduct(List<ProductViewPresenterBase.ProductItem> productItems, bool isGradePropertyAvailable)
        {
            var rows = new List<SpreadSheetRow>();
            foreach (var productItem in productItems)
            {
                var row = CreateRowForPartOfCompositeProduct(productItem, isGradePropertyAvailable);
                rows.Add(row); 
            }

            // The parent row starts as a normal row for the first item, so it shows that item's
            // values for every shared column.
            var firstProduct = productItems.First();
            var rowData = CreateRowFromProduct(firstProduct, isGradePropertyAvailable);
            rowData.RowType = RowType.CompositeProductRowParent;
            // The parent row has ItemId and ParentId of zero, while its children point at the
            // current item's ID.
            rowData.ItemId = 0;
            rowData.ParentId = 0;
            rowData.ChildRows = rows.ToList();

            // MountingType varies between parts, so it is blanked on the parent and shown on each
            // child row. The index comes from the first product's property order.
            PropId[] columnsToHide = { PropId.MountingType };
            foreach (var propId in columnsToHide)
            {
                var index = firstProduct.Properties.FindIndex(x => x.PropertyId == propId);
                if (index > -1)
                    rowData.Columns[index] = new StringCellModel("");
            }


            if (isGradePropertyAvailable)
            {
                // CreateRowFromProduct appends the PrimaryMaterials cell and then the
                // AdditionalMaterials cell. So the last column holds the first product's
                // AdditionalMaterials, and the one before it holds PrimaryMaterials.
                var primaryMaterialCellModel = (MaterialCellModel)rowData.Columns[rowData.Columns.Count - 1];
                var secondaryMaterialCellModel = (MaterialCellModel)rowData.Columns[rowData.Columns.Count - 2];
                
                // The letters are copied out before the cell is cleared and rebuilt, and the
                // rebuilt items carry only a letter and an active flag.
                var primaryMaterialsToDisplay = primaryMaterialCellModel.Materials.ToList();
                primaryMaterialCellModel.Materials.Clear();
                var primaryAggregatedGrades = productItems.SelectMany(x => x.AdditionalMaterials).ToList();

                foreach (var grade in primaryMaterialsToDisplay)
                {
                    // A letter in the last column is active only if every part has it active. For
                    // example, with three parts and letter P active in two of them, the count is
                    // 2, not 3, so P is shown inactive.
                    var isActive = primaryAggregatedGrades.Count(x => x.IsActive && x.Letter == grade.Letter) == productItems.Count;
                    primaryMaterialCellModel.Materials.Add(new MaterialItem(grade.Letter, isActive));
                }

                var secondaryMaterialsToDisplay = secondaryMaterialCellModel.Materials.ToList();
                secondaryMaterialCellModel.Materials.Clear();
                var secondaryAggregatedGrades = productItems.SelectMany(x => x.PrimaryMaterials).ToList();

                foreach (var grade in secondaryMaterialsToDisplay)
                {
                    // A letter in the second-to-last column is active if at least one part has it
                    // active in its PrimaryMaterials.
                    var isActive = secondaryAggregatedGrades.Any(x => x.IsActive && x.Letter == grade.Letter);
                    secondaryMaterialCellModel.Materials.Add(new MaterialItem(grade.Letter, isActive));
                }
            }

            // Each part's grade appears on its own child row, so the parent row shows a prompt
            // string in the grade column.
            var gradePropertyIndex = firstProduct.Properties.FindIndex(x => x.PropertyId == GradePropertyId);
            if (gradePropertyIndex > -1)
            {
                // temporary hack to update grade string for composite product
                rowData.Columns[gradePropertyIndex] = new StringCellModel(Resource.ChooseGrade);
            }
            

            // The first cell becomes the collapsible control that expands or hides the child rows.
            rowData.Columns[0] = new FirstCellModel(rowData.Columns[0].ToString(), DropDownState.Collapsed);
            // The parent row is inserted at the front so it comes before its children.
            rows.Insert(0, rowData);

            return rows;
        }

        /// <summary>
        /// Child rows keep only the mounting type and grade values and leave every other property
        /// column blank, since the parent row shows those. They start hidden until the parent is
        /// expanded.
        /// </summary>
        private SpreadSheetRow CreateRowForPartOfCompositeProduct(ProductViewPresenterBase.ProductItem productItem, bool isGradePropertyAvailable)
        {
            var rowcells = new List<ISpreadSheetCellModel>();
            var ignoreColumns = new List<PropId> { PropId.MountingType, GradePropertyId };
            foreach (var propertyInfo in productItem.Properties)
            {
                if(ignoreColumns.Contains(propertyInfo.PropertyId))
                    rowcells.Add(new StringCellModel(propertyInfo.PropertyValue));
                else
                {
                    rowcells.Add(new StringCellModel(""));
                }
            }

            // The two material cells are appended in the same order as in CreateRowFromProduct, so
            // they line up with the FirstChoice and AlternateChoice headers.
            if (isGradePropertyAvailable)
            {
                var primaryMaterialGradeCellModel = new MaterialCellModel(productItem.PrimaryMaterials);
                var secondaryMaterialGradeCellModel = new MaterialCellModel(productItem.AdditionalMaterials);
                rowcells.Add(primaryMaterialGradeCellModel);
                rowcells.Add(secondaryMaterialGradeCellModel);
            }
            
            // Indexing the first cell assumes the product has at least one property.
            rowcells[0] = new FirstCellModel(rowcells[0].ToString(), DropDownState.ChildRow);
            var itemId = productItem.Item.ID;
            return new SpreadSheetRow
            {
                Columns = rowcells,
                IsVisible = false,
                IsChild = true,
                RowType = RowType.CompositeProductRowChild,
                ItemId = itemId,
                ParentId = _itemBase.ID
            };
        }

        /// <summary>
        /// Builds one cell per property in property order, then appends the two material cells when
        /// grades are present. RowType is left for the caller to set.
        /// </summary>
        private SpreadSheetRow CreateRowFromProduct(ProductViewPresenterBase.ProductItem productItem, bool isGradePropertyAvailable)
        {
            var rowcells = new List<ISpreadSheetCellModel>();
            foreach (var propertyInfo in productItem.Properties)
            {
                rowcells.Add(new StringCellModel(propertyInfo.PropertyValue));
            }

            if (isGradePropertyAvailable)
            {
                var primaryMaterialGradeCellModel = new MaterialCellModel(productItem.PrimaryMaterials);
                var secondaryMaterialGradeCellModel = new MaterialCellModel(productItem.AdditionalMaterials);
                rowcells.Add(primaryMaterialGradeCellModel);
                rowcells.Add(secondaryMaterialGradeCellModel);
            }

            var itemId = productItem.Item.ID;
            var row = new SpreadSheetRow
            {
                Columns = rowcells,
                IsVisible = true,
                ItemId = itemId,
                ParentId = _itemBase.ID
            };
            return row;
        }

        /// <summary>
        /// Every row is built from the ProductItem lists created in CreateModel. A group with a
        /// null or unique model key becomes plain rows, and any other group becomes a composite
        /// block.
        /// </summary>
        private SpreadSheetModel CreateSpreadSheetModel(List<ProductViewPresenterBase.ProductItem> products)
        {
            var isGradePropertyAvailable = IsGradePropertyAvailable(products);

            // With no products there are no property headers, and IsGradePropertyAvailable is
            // false, so the header list stays empty.
            var headers = products.Count == 0 ? new List<string>() : products[0].Properties.Select(z => z.PropertyName).ToList();

            // These two headers match the two material cells that the row builders append when
            // grades are present.
            if (isGradePropertyAvailable)
            {
                headers.Add(Resource.FirstChoice);
                headers.Add(Resource.AlternateChoice);
            }

            // GroupBy keeps groups in the order their keys first appear. All null keys fall into a
            // single group, which the check below splits back into separate rows.
            var modelGroups = products.GroupBy(x => x.ModelKey);

            var spreadsheetRow = new List<SpreadSheetRow>();
            foreach (var modelGroup in modelGroups)
            {
                // Regular products (NavigationalItems) should have a null key – they don't have a Model number
                // Since they don't have a model number, they can't be Composite
                if (modelGroup.Key == null || modelGroup.Count() == 1)
                {
                    // Items in this group either have no model key or are the only item with their
                    // key, so each gets its own ProductRow.
                    foreach (var productItem in modelGroup)
                    {
                        var row = CreateRowFromProduct(productItem, isGradePropertyAvailable);
                        row.RowType = RowType.ProductRow;
                        spreadsheetRow.Add(row);
                    }
                }
                else
                {
                    //Composite products
                    if (modelGroup.Count() != 1)
                    {
                        // This branch is reached only for a non-null key shared by two or more
                        // items, which CreateRowsForCompositeProduct needs.
                        var rowDatas = CreateRowsForCompositeProduct(modelGroup.ToList(), isGradePropertyAvailable);
                        spreadsheetRow.AddRange(rowDatas);
                    }
                }
            }

            return new SpreadSheetModel(spreadsheetRow) { Headers = headers };
        }

        /// <summary>
        /// True when at least one product has a grade; an empty list gives false.
        /// </summary>
        private static bool IsGradePropertyAvailable(List<ProductViewPresenterBase.ProductItem> products)
        {
            return products.Any(x => x.Grade != null);
        }



        /// <summary>
        /// The annotation tells JetBrains code analysis to treat the type as used even though
        /// nothing in this class references it.
        /// </summary>
        [UsedImplicitly]
        internal class GradeInformationForDisplay
        {
            public List<string> PrimaryLetters { get; private set; }
            public List<string> AdditionalLetters { get; private set; }

            public GradeInformationForDisplay(List<string> primaryLetters, List<string> additionalLetters)
            {
                PrimaryLetters = primaryLetters;
                AdditionalLetters = additionalLetters;
            }
        }

        /// <summary>
        /// Groups comma-separated material codes by their uppercased first character. For example,
        /// "P1,P2,K1" gives P mapped to "P1,P2" and K mapped to "K1".
        /// </summary>
        internal static Dictionary<string, string> ExtractMaterialsFromString(string value)
        {
            // Empty pieces, such as the one between doubled commas, are dropped before grouping.
            // An empty input gives an empty dictionary.
            var minor = value.Split(new[] { ","}, StringSplitOptions.RemoveEmptyEntries);
            // Distinct makes each letter appear once, which ToDictionary needs to avoid duplicate
            // keys.
            var majorList = minor.Select(x => x.Substring(0, 1).ToUpper()).Distinct().ToList();
            // StartsWith compares with the uppercased letter, so the joined codes keep their
            // original order within each group.
            return majorList.ToDictionary(x => x, x => string.Join(",", minor.Where(m => m.StartsWith(x))));
        }

        /// <summary>
        /// Gets all material descriptions for showing all available material groups.
        /// WARNING: This will break if major groups are no longer one-to-one with minor groups
        /// </summary>
        internal static IList<IMaterialDescription> AllMaterialDescriptions
        {
            get
            {
                // Filled on first access; later calls from any instance reuse the same list. Only
                // materials whose major group equals their own group are kept.
                if (_allMaterialDescriptions == null)
                {
                    _allMaterialDescriptions = MobileMaterialHelper.MaterialService.Materials.Where(p => p.MajorMaterialGroup.Equals(p.MaterialGroup)).ToList();
                }

                return _allMaterialDescriptions;
            }
        }

    }
}
