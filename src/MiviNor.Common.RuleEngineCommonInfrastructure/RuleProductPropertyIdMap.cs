using System.Text;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Common.DrateDex;
using Constants = MiviNor.Enumerations.Constants;

namespace MiviNor.Common.RuleEngineCommonInfrastructure
{
    /// <summary>
    /// This class stores the mapped property Ids of Products. When 'AddrRuleEngineBehavior' class (See Core.cs) reads PXLs, it calls this class
    /// class to get the mapped property id.
    /// </summary>
    public sealed class RuleProductPropertyIdMap
    {
        #region "Public Constants"

        /// <summary>
        /// These placeholder words name the parts of a query script. Renaming one changes every
        /// script that looks for the old text.
        /// </summary>
        public const string ProductPlaceHolderInQueryScript = "Product";
        public const string FeaturePlaceHolderInQueryScript = "Feature";
        public const string InsertPlaceHolderInQueryScript = "Insert";
        public const string DefaultSequenceNameInQueryScript = "Sequence (default)";
        public const string DefaultInsertValueInQueryScript = "Insert";

        /// <summary>
        /// These end-user names are lookup keys. A query must match the registered string exactly,
        /// including case, so "Tool Diameter" and "Tool diameter" are different keys.
        /// </summary>
        public const string ToolCuttingEdgeAngle = "Tool cutting edge angle";
        public const string ToolDiameter = "Tool Diameter";
        public const string CuttingDepth = "Cutting Depth";
        public const string CornerRadius = "Corner Radius";
        public const string OrderNumber = "Order Number";
        public const string Class = "Class";

        #endregion "Public Constants"

        #region "Nodes"
        //These are the ids assigned in MASProductCatalogue.pxl based on class.txt
        public const string AllProducts = "All Products";
        /// <summary>
        /// These node names must equal, character for character, the product names passed to the
        /// lookups. Otherwise no entry or child node is ever found.
        /// </summary>
        public const string FaceMill =  "Face Mills";
        public const string SolidEndMill = "Solid-Carbide End Mills Tooling";
        public const string IndexMill = "Indexable Milling Tooling";
        public const string N90Mills1251Max = "90° Mills";
        public const string RoundInsertsMills = "ROUND INSERTS MILLS";
        public const string PlungeMilling = "Z axis Plunge Mill";
        public const string SlotMilling = "Slotting Cutters";
        
        #endregion "Nodes"
        /// <summary>
        /// The field is volatile so that the null check outside the lock in Instance sees a fully
        /// built map. Without it, a thread could observe a reference that is set before
        /// construction has finished.
        /// </summary>
        private static volatile RuleProductPropertyIdMap _instance;
        private static object _syncRoot = new object();

        #region "Products and MAS properties map entry holder"

        /// <summary>
        /// Uniqueness uses PropPropMapEntryComparer, so two entries with the same name, product,
        /// units and insert flag count as one entry.
        /// </summary>
        private HashSet<ProductPropMapEntry> _prdPropMapEntries;
        /// <summary>
        /// Each key is a parent product node. Its value lists the nodes searched when the parent
        /// itself has no matching entry.
        /// </summary>
        private Dictionary<string, ProductChildNodeMapEntry> _productChildNodes;

        #endregion "Products and MAS properties map entry holder"

        #region "Registering Properties Done From Here"

        /// <summary>
        /// Add/change stuffs in here.
        /// </summary>
        public void RegisterProductPropertyIdMap()
        {
            // Order Number and Class are registered only under AllProducts. A query for a specific
            // family finds them only if that family's child search reaches AllProducts.
            RegisterProductProperty(OrderNumber, AllProducts, Constants.Units.NONE, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MAS_SAP_MM_NUM, false);
            RegisterProductProperty(Class, AllProducts, Constants.Units.NONE, (int)MiviNor.Common.DrateDex.Property.FixedProperties.CLASS, false);

            #region Tool Cutting Edge Angle
            RegisterProductProperty(ToolCuttingEdgeAngle, FaceMill, Constants.Units.NONE, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_KAPPA_R_ISO, false);
            RegisterProductProperty(ToolCuttingEdgeAngle, SolidEndMill, Constants.Units.NONE, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_KAPPA_R_ISO, false);
            RegisterProductProperty(ToolCuttingEdgeAngle, N90Mills1251Max, Constants.Units.NONE, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_KAPPA_R_ISO, false);
            #endregion Tool Cutting Edge Angle

            #region Tool Diameter
            // The chained id becomes the second element of PropertyIds. Index 0 returns the
            // maximum-diameter id and index 1 returns the effective-diameter id. For example,
            // GetProductPropertyId(ToolDiameter, N90Mills1251Max, INCH, false, 1) gives
            // MIL_EFF_CUT_DIA_I.
            RegisterProductProperty(ToolDiameter, N90Mills1251Max, Constants.Units.INCH, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_MAX_CUT_DIA_I, false).AddProductProperty((int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_EFF_CUT_DIA_I);
            RegisterProductProperty(ToolDiameter, N90Mills1251Max, Constants.Units.METRIC, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_MAX_CUT_DIA_M, false).AddProductProperty((int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_EFF_CUT_DIA_M);
            RegisterProductProperty(ToolDiameter, SolidEndMill, Constants.Units.INCH, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_MAX_CUT_DIA_I, false).AddProductProperty((int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_EFF_CUT_DIA_I);
            RegisterProductProperty(ToolDiameter, SolidEndMill, Constants.Units.METRIC, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_MAX_CUT_DIA_M, false).AddProductProperty((int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_EFF_CUT_DIA_M);
            RegisterProductProperty(ToolDiameter, RoundInsertsMills, Constants.Units.INCH, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_MAX_CUT_DIA_I, false).AddProductProperty((int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_EFF_CUT_DIA_I);
            RegisterProductProperty(ToolDiameter, RoundInsertsMills, Constants.Units.METRIC, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_MAX_CUT_DIA_M, false).AddProductProperty((int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_EFF_CUT_DIA_M);
            #endregion Tool Diameter

            #region Cutting Depth
            RegisterProductProperty(CuttingDepth, N90Mills1251Max, Constants.Units.INCH, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_DOC_1_I, false);
            RegisterProductProperty(CuttingDepth, N90Mills1251Max, Constants.Units.METRIC, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_DOC_1_M, false);
            RegisterProductProperty(CuttingDepth, SolidEndMill, Constants.Units.INCH, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_DOC_1_I, false);
            RegisterProductProperty(CuttingDepth, SolidEndMill, Constants.Units.METRIC, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_DOC_1_M, false);
            RegisterProductProperty(CuttingDepth, PlungeMilling, Constants.Units.INCH, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_DOC_1_I, false);
            RegisterProductProperty(CuttingDepth, PlungeMilling, Constants.Units.METRIC, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_DOC_1_M, false);
            RegisterProductProperty(CuttingDepth, SlotMilling, Constants.Units.INCH, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_DOC_1_I, false);
            RegisterProductProperty(CuttingDepth, SlotMilling, Constants.Units.METRIC, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_DOC_1_M, false);
            #endregion Cutting Depth

            #region Corner Radius

            // For corner radius, index 0 is the profile radius and index 1 is the epsilon radius.
            RegisterProductProperty(CornerRadius, SolidEndMill, Constants.Units.INCH, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_PRF_RADIUS_I, false).AddProductProperty((int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_R_EPSILON_I);
            RegisterProductProperty(CornerRadius, SolidEndMill, Constants.Units.METRIC, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_PRF_RADIUS_M, false).AddProductProperty((int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_R_EPSILON_M);
            // These entries have isForInsert set to true. Only a caller passing isForInsert true
            // finds them, and a holder-side query for this family returns 0.
            RegisterProductProperty(CornerRadius, N90Mills1251Max, Constants.Units.INCH, (int)MiviNor.Common.DrateDex.Property.FixedProperties.INS_REG_R_EPSILON_I, true);
            RegisterProductProperty(CornerRadius, N90Mills1251Max, Constants.Units.METRIC, (int)MiviNor.Common.DrateDex.Property.FixedProperties.INS_REG_R_EPSILON_M, true);
            // Only the metric corner radius is registered for round-insert mills, so an inch query
            // for this family returns 0.
            RegisterProductProperty(CornerRadius, RoundInsertsMills, Constants.Units.METRIC, (int)MiviNor.Common.DrateDex.Property.FixedProperties.MIL_PRF_RADIUS_M, false);
            #endregion Corner Radius
        }
        #endregion "Registering Properties Done From Here"

        #region "Registering Child Nodes Done From Here"

        /// <summary>
        /// Each parent keeps only the first child registered for it. A second call with the same
        /// parent adds nothing.
        /// </summary>
        public void RegisterProductChildNodeMap()
        {
            RegisterProductChildNode(IndexMill, SolidEndMill);
        }
        #endregion "Registering Child Nodes Done From Here"

        #region "Getting Registered Properties"
        /// <summary>
        /// Every unit and product variant gives its own row, so names repeat. For example, Tool
        /// Diameter appears six times.
        /// </summary>
        public IEnumerable<string> GetRegisteredProperties()
        {
            return (from ppEntry in _prdPropMapEntries
                    select ppEntry.EndUserName);
        }
        #endregion

        /// <summary>
        /// This function should always get called from a view model only once for a given end user name. It does not
        /// check for a product name, it just returns all different supported units for a given end user name
        /// </summary>
        /// <param name="endUserName"></param>
        /// <returns></returns>
        public IEnumerable<Constants.Units> GetSupportedUnitsForAProperty(string endUserName, string productName)
        {
            // The result is null, not an empty sequence, when nothing is registered or found.
            // Callers must check for null.
            IEnumerable<Constants.Units> supportedUnits = null;
            if (_prdPropMapEntries.Count > 0)
            {
                supportedUnits = RecursiveGetSupportedUnitsForProperty(endUserName, productName);
            }
            return supportedUnits;
        }

        /// <summary>
        /// This function is called from a class that implements the IProduct interface
        /// on each product. Also it is called only once between any update to the app. 
        /// This also means the mapped property id does not change 
        /// </summary>
        /// <param name="endUserName">such as Tool Diameter or cutting angle</param>
        /// <param name="productName">such as solid end mills/index mills etc</param>
        /// <param name="units">metric or english</param>
        /// <returns></returns>
        public int GetProductPropertyId(string endUserName, string productName, Constants.Units units, bool isForInsert, int index = 0)
        {
            // This returns 0 when no entry exists in the product or its child chain, or when index
            // is outside 0 to PropertyIds.Count - 1.
            return RecursiveGetProductPropertyId(endUserName, productName, units, isForInsert, index);
        }

        /// <summary>
        /// <para>This function retrieves an end-user name from propId. This function is called when the property viewmodel requires an end-user name
        /// for a given property type/id. The PropId is read from a PXL file or from the property cache, the property cache reads it from the 
        /// MASProductCatalogue.pxl.</para>
        /// <para >MASProductCatalogue.pxl is assumed to be copied into the Out folder, with build action set to 'Content' and "Copy To Output Directory" 
        /// set to "Copy Always" so as to first read from the cache and if property id isn't present
        /// check the one at Out folder. If none of them exists, then a property is considered not mapped to end-user property (like 1060/1061). 
        /// In that case, we return an empty string.</para>
        /// </summary>
        /// <param name="propertyId"></param>
        /// <returns></returns>
        public string GetEndUserName(int propertyId, bool isForInsert, int index = 0)
        {
            string endUserName = null; 
            // A propertyId of zero or below gives null. Any id that is not mapped also gives null,
            // not an empty string.
            if (propertyId > 0)
            {
                if (_prdPropMapEntries.Count >= 1)
                {
                    // The first entry that holds the id wins. Its name is the same for every entry
                    // sharing the id, and isForInsert and index are not used in this search.
                    return (from ppEntry in _prdPropMapEntries.Where(ppEntry => ppEntry.PropertyIds.Contains(propertyId))
                            select ppEntry.EndUserName).FirstOrDefault();
                }
                else
                {
                    return null;
                }
            }
            return endUserName;
        }

        /// <summary>
        /// private empty constructor, only called once for this single tone instance.
        /// </summary>
        private RuleProductPropertyIdMap()
        {
            // The map must be filled before any caller can see the instance. The constructor runs
            // only inside the lock in Instance.
            _prdPropMapEntries = new HashSet<ProductPropMapEntry>(new PropPropMapEntryComparer());
            _productChildNodes = new Dictionary<string, ProductChildNodeMapEntry>();
            // Properties are registered before child nodes, but neither registration depends on
            // the other.
            RegisterProductPropertyIdMap();
            RegisterProductChildNodeMap();
        }

        /// <summary>
        /// This function is called only once, from the 'RuleEngineBehavior.cs'. For each PXL it first reads here and if
        /// it doesn't get sthe mapped property id, it checks in the property cache class.
        /// 
        /// Whenever we add more properties like feed/rpm/stepover etc, then we have to add new line in the 'RegisterProductPropertyIdMap'
        /// function, to convey the property ids to master mms. 
        /// </summary>
        /// <param name="endUserName"></param>
        /// <param name="productName"></param>
        /// <returns></returns>
        private IEnumerable<Constants.Units> RecursiveGetSupportedUnitsForProperty(string endUserName, string productName)
        {
            IEnumerable<Constants.Units> supportedUnits = null;
            IEnumerable<ProductPropMapEntry> ppEntries = (from ppEntry in _prdPropMapEntries
                                                              where ppEntry.EndUserName == endUserName 
                                                              && ppEntry.ProductName == productName
                                                              select ppEntry);

            // The query is a deferred LINQ query, so it is never null. Count() runs the filter
            // over the whole set once more, and the result is re-evaluated when it is enumerated.
            if (ppEntries != null && ppEntries.Count() > 0)
            {
                // Units are not made distinct. Each matching entry adds its unit, so a family
                // registered for INCH and METRIC yields two values.
                supportedUnits = (from ppEntry in ppEntries select ppEntry.PropertyUnits);
            }

            // Child nodes are searched only when the node itself has no entry for this name. The
            // first child that gives a non-null result wins, depth first.
            if (supportedUnits == null)
            {
                IEnumerable<string> prodChildNames = GetRegisteredChildNodes(productName);
                if (prodChildNames != null)
                {
                    foreach (string prodChild in prodChildNames)
                    {
                        supportedUnits = RecursiveGetSupportedUnitsForProperty(endUserName, prodChild);
                        if (supportedUnits != null)
                        {
                            break;
                        }
                    }
                }
            }

            return supportedUnits;
        }

        /// <summary>
        /// This function is called only once, from the 'RuleEngineBehavior.cs'. For each PXL it first reads here and if
        /// it doesn't get sthe mapped property id, it checks in the property cache class.
        /// 
        /// Whenever we add more properties like feed/rpm/stepover etc, then we have to add new line in the 'RegisterProductPropertyIdMap'
        /// function, to convey the property ids to master mms. 
        /// </summary>
        /// <param name="endUserName"></param>
        /// <param name="productName"></param>
        /// <param name="units"></param>
        /// <returns></returns>
        private int RecursiveGetProductPropertyId(string endUserName, string productName, Constants.Units units, bool isForInsert, int index)
        {
            int productPropertyId = 0;          

            // The lookup matches name, product, units and the insert flag all at once. An entry
            // that matches on everything except isForInsert is treated as missing.
            ProductPropMapEntry ppEntry = GetPropMatEntry(endUserName, productName, units, isForInsert);

            // When the entry exists but index is out of range, the method returns 0 without
            // searching children. It only falls back to children when there is no entry at all.
            if (ppEntry != null)
            {
                IEnumerable<int> propIds = ppEntry.PropertyIds;

                if (propIds != null)
                {
                    int cntIds = propIds.Count();
                    if ((index >= 0) && (index < cntIds))
                    {
                        productPropertyId = propIds.ElementAt(index);
                    }
                }
            }
            else
            {
                IEnumerable<string> prodChildNames = GetRegisteredChildNodes(productName);
                if (prodChildNames != null)
                {
                    foreach (string prodChild in prodChildNames)
                    {
                        productPropertyId = RecursiveGetProductPropertyId(endUserName, prodChild, units, isForInsert, index);
                        // A child result counts only when it is above 0. Otherwise the search goes
                        // on to the next sibling.
                        if (productPropertyId > 0)
                        {
                            break;
                        }
                    }
                }
            }

            return productPropertyId;
        }

        private ProductPropMapEntry GetPropMatEntry(string endUserName, string productName, Constants.Units units, bool isForInsert)
        {
            if (_prdPropMapEntries.Count >= 1)
            {
                // This is a linear scan, not a hash lookup, and it returns the first match or
                // null.
                return (from ppEntry in _prdPropMapEntries.Where(ppEntry =>
                        ppEntry.EndUserName == endUserName && ppEntry.ProductName == productName
                        && ppEntry.PropertyUnits == units && ppEntry.IsForInsert == isForInsert)
                        select ppEntry).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// This function adds a new entry for 'productName' if doesn't exists in the dictionary, otherwise
        /// updates the value in the dictionary.
        /// </summary>
        /// <param name="propType">This refer to the "Internal Use Only" text on each property within a MAS
        /// bin. Example: Diameter, Cutting Depth etc are properties. Each property has a interal id such as
        /// dia=1005 etc. These internal ids are read from the MASProfuctCatalogue.pxl while parsing the class.txt by
        /// mivinor</param>
        /// <param name="productName">For example: end mills/index mills</param>
        /// <param name="propId">The id that needs to stored in the MASProductCatalogue.pxl</param>
        /// <param name="isForInsert">As many products host an insert within it, the properties of the holder and the 
        /// insert may have the same property ids, in such a case, we will use the same end user name for both time
        /// to make the code simple and except that, the property id values are different, 
        /// as so they will be stored in different maps.</param>
        private ProductPropMapEntry RegisterProductProperty(string endUserName, string productName, Constants.Units units, int propId, bool isForInsert)
        {
            // Registering the same key twice keeps the first propId and ignores the new one. The
            // returned entry still lets a caller chain AddProductProperty onto it.
            ProductPropMapEntry ppEntry = GetPropMatEntry(endUserName, productName, units, isForInsert);
            if (ppEntry == null)
            {
                ppEntry = new ProductPropMapEntry();
                ppEntry.SetProductProperty(endUserName, productName, units, propId, isForInsert);
                _prdPropMapEntries.Add(ppEntry);
            }
            return ppEntry;
        }

        private ProductChildNodeMapEntry RegisterProductChildNode(string productNodeName, string childNodeName)
        {
            ProductChildNodeMapEntry prodChildNames = null;
            if (_productChildNodes.ContainsKey(productNodeName))
            {
                // For an existing parent, childNodeName is not added. The list keeps only its
                // first child.
                prodChildNames = _productChildNodes[productNodeName];
            }
            else
            {
                prodChildNames = new ProductChildNodeMapEntry();
                prodChildNames.ChildNodeNames.Add(childNodeName);
                _productChildNodes.Add(productNodeName, prodChildNames);
            }
            return prodChildNames;
        }

        private IEnumerable<string> GetRegisteredChildNodes(string productNodeName)
        {
            IEnumerable<string> childNodeNames = null;
            if (_productChildNodes.ContainsKey(productNodeName))
            {
                ProductChildNodeMapEntry productCildNode = _productChildNodes[productNodeName];
                if (productCildNode != null)
                {
                    childNodeNames = productCildNode.ChildNodeNames;
                }
            }
            return childNodeNames;
        }

        /// <summary>
        /// Use this property to get a singleton instance of this class. At any point of time, only one instance exists.
        /// </summary>
        public static RuleProductPropertyIdMap Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new RuleProductPropertyIdMap();
                        }
                    }
                }
                return _instance;
            }
        }
    }

    /// <summary>
    /// Equality depends on the concatenated unique id. Keys that concatenate to the same text, such
    /// as "AB"+"C" and "A"+"BC", compare as equal.
    /// </summary>
    internal class PropPropMapEntryComparer : IEqualityComparer<ProductPropMapEntry>
    {
        public bool Equals(ProductPropMapEntry entry1, ProductPropMapEntry entry2)
        {
            return entry1.GetUniqueId() == entry2.GetUniqueId();
        }

        public int GetHashCode(ProductPropMapEntry entry)
        {
            // The hash comes from the same unique id as Equals, which keeps hashing consistent
            // with equality.
            return entry.GetHashCode();
        }
    }

    internal class ProductPropMapEntry
    {
        public ProductPropMapEntry()
        {
            PropertyIds = new List<int>();
            IsForInsert = false;
        }

        public void AddProductProperty(int propId)
        {
            // Ids of 0 or below and duplicate ids are ignored, so the index positions of the ids
            // already added stay stable.
            if ((propId > 0) && (!PropertyIds.Contains(propId)))
            {
                PropertyIds.Add(propId);
            }
        }

        public void SetProductProperty(string endUserName, string productName, Constants.Units units, int propId, bool isForInsert)
        {
            EndUserName = endUserName;
            ProductName = productName;
            PropertyUnits = units;
            IsForInsert = isForInsert;
            // The first id is added without the positive or duplicate checks that
            // AddProductProperty applies.
            PropertyIds.Add(propId);
        }

        public string GetUniqueId()
        {
            // A StringBuilder given a null EndUserName starts empty, so a null name is treated the
            // same as an empty one in the key.
            StringBuilder uniqueId = new StringBuilder(EndUserName);
            uniqueId.Append(ProductName);
            uniqueId.Append(System.Convert.ToString(PropertyUnits));
            uniqueId.Append(System.Convert.ToString(IsForInsert));
            return uniqueId.ToString();
        }

        public override int GetHashCode()
        {
            return GetUniqueId().GetHashCode();
        }

        #region "Attributes"

        //Refers to a single ID of the IID2 (refers to the number assigned in the class.txt that tools must have a property such as diameter, flutes, cutting length, upper neck length 
        //etc to work with the mivinor. Check the MASProductCatalogue.pxl and you will see many tags such as the example below.
        // <IID2 Id="1005" DataId="5">DMM_1_0_1_0_3_0_0_11</IID2>
        //
        public string EndUserName { get; set; }//Not stored in pxl, used to find the mapped property id.
        public string ProductName { get; set; }//[endmill, indexmill etc product type names]
        public List<int> PropertyIds { get; set; }    //Must support metric and english, as the product catalogue must map property ids to both metric and english. And if this is not in the product catalogue, then
        //we must check for the next property type field in the class.txt and will force the user to find the same information again since the user may have a preference to use metric units over english, in such a case, the easiest choice 
        //for the user is to update the PXL with the new mapped id. We should not force him to update the MASProductCatalogue.
        public Constants.Units PropertyUnits { get; set; } // refers to metric/english
        /// <summary>
        /// The insert flag is part of the unique key, so a holder entry and an insert entry can
        /// share the same name, product and units.
        /// </summary>
        public bool IsForInsert { get; set; } //True for properties that determine insert of a product, false otherwise. 

        #endregion "Attributes"
    }

    internal class ProductChildNodeMapEntry
    {
        public ProductChildNodeMapEntry()
        {
            ChildNodeNames = new List<string>();
        }

        public List<string> ChildNodeNames { get; set; }
    }
}
