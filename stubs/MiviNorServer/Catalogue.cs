// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// reads catalogue.xml (brands' product tree nodes and items, property definitions, materials, cutting data, the user profile options) for the handlers to answer from.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MiviNor.DataContracts;
using MiviNor.DataContracts.User;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Enum;

namespace MiviNorServer
{
    /// <summary>One node, item or material: its id, its parent node (0 for a root node or a material), brand, name and other values.</summary>
    public class CatalogueEntry
    {
        public long Id;
        public long ParentId;
        public Brand Brand;
        public string Name;
        public Dictionary<string, string> Values;
    }

    public class Catalogue
    {
        public List<CatalogueEntry> Nodes { get; } = new List<CatalogueEntry>();
        public List<CatalogueEntry> Items { get; } = new List<CatalogueEntry>();
        public List<CatalogueEntry> Materials { get; } = new List<CatalogueEntry>();
        /// <summary>The NC machine property groups (machine, spindle, turret) and their properties (ParentId: the group).</summary>
        public List<CatalogueEntry> NcMachineGroups { get; } = new List<CatalogueEntry>();
        public List<CatalogueEntry> NcMachineProperties { get; } = new List<CatalogueEntry>();
        /// <summary>Cutting data of a feed/speed group in an ISO material group: vc and f as light,general,heavy.</summary>
        public List<CatalogueEntry> CuttingData { get; } = new List<CatalogueEntry>();
        /// <summary>The whole file, for the parts (such as the tool advisor's features) only one service reads.</summary>
        public XElement Root { get; private set; }
        /// <summary>When the file was read: the catalogue's last change as far as clients are concerned.</summary>
        public System.DateTime LoadedUtc { get; } = System.DateTime.UtcNow;
        /// <summary>The property definitions: which values the items carry, their types and units.</summary>
        public List<TypedProperty> Properties { get; } = new List<TypedProperty>();
        /// <summary>The same definitions as entries: "item" names the item attribute holding the value (else the name in camel case), "filter" the filter group offering it.</summary>
        public List<CatalogueEntry> PropertyEntries { get; } = new List<CatalogueEntry>();
        /// <summary>The brands whose catalogues are served: the brands a session offers.</summary>
        public List<Brand> Brands => Nodes.Where(n => n.ParentId == 0).Select(n => n.Brand).ToList();
        /// <summary>The countries (with their states) and industries a new user chooses from.</summary>
        public UserProfileOptions ProfileOptions { get; } = new UserProfileOptions
            { Countries = new List<ICountryInfo>(), States = new List<IStateRegionInfo>(), Industries = new List<IIndustryInfo>(), ReferralSources = new List<IReferralSourceInfo>() };

        public static Catalogue Load(string path)
        {
            var catalogue = new Catalogue();
            var root = XDocument.Load(path).Root;
            catalogue.Root = root;
            foreach (var brand in root.Elements("brand"))
            {
                var brandValue = System.Enum.Parse<Brand>((string)brand.Attribute("name"));
                catalogue.Nodes.Add(Entry(brand, brandValue));
                foreach (var element in brand.Descendants().Where(e => e.Name == "node" || e.Name == "item"))
                {
                    var entry = Entry(element, brandValue);
                    entry.ParentId = (long)element.Parent.Attribute("id");
                    (element.Name == "node" ? catalogue.Nodes : catalogue.Items).Add(entry);
                }
            }
            catalogue.Properties.AddRange(root.Elements("properties").Elements("property").Select(e => TypedProperty.Create(null, (string)e.Attribute("name"), null,
                (string)e.Attribute("units"), false, true, false, false, null, (string)e.Attribute("caption") ?? (string)e.Attribute("name"), null, null, null, null, false, (int)e.Attribute("id"),
                (short)System.Enum.Parse<PropertyType>((string)e.Attribute("type")), 0, 0, false, (string)e.Attribute("units") == null ? Units.Undefined : Units.Metric)));
            catalogue.PropertyEntries.AddRange(root.Elements("properties").Elements("property").Select(e => Entry(e, Brand.Undefined)));
            catalogue.Materials.AddRange(root.Elements("materials").Elements("material").Select(e => Entry(e, Brand.Undefined)));
            catalogue.NcMachineGroups.AddRange(root.Elements("ncMachineGroups").Elements("group").Select(e => Entry(e, Brand.Undefined)));
            catalogue.NcMachineProperties.AddRange(root.Elements("ncMachineGroups").Elements("group").Elements("property").Select(e =>
            {
                var entry = Entry(e, Brand.Undefined);
                entry.ParentId = (long)e.Parent.Attribute("id");
                return entry;
            }));
            catalogue.CuttingData.AddRange(root.Elements("cuttingData").Elements("row").Select((e, i) => new CatalogueEntry { Id = i, Values = e.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value) }));
            foreach (var country in root.Elements("profileOptions").Elements("country"))
            {
                var id = (short)country.Attribute("id");
                catalogue.ProfileOptions.Countries.Add(new CountryInfo { Id = id, Code = (string)country.Attribute("code"), Name = (string)country.Attribute("name"), IsCountryInEU = (bool?)country.Attribute("inEU") ?? false });
                catalogue.ProfileOptions.States.AddRange(country.Elements("state").Select(e => new StateRegionInfo { Id = (short)e.Attribute("id"), CountryId = id, Code = (string)e.Attribute("code"), Name = (string)e.Attribute("name") }));
            }
            catalogue.ProfileOptions.Industries.AddRange(root.Elements("profileOptions").Elements("industry").Select((e, i) =>
                new IndustryInfo { Id = (short)e.Attribute("id"), Name = (string)e.Attribute("name"), Sequence = (short)i, IsOtherIndustry = (bool?)e.Attribute("other") ?? false }));
            return catalogue;
        }

        private static CatalogueEntry Entry(XElement element, Brand brand)
        {
            return new CatalogueEntry
            {
                Id = (long)element.Attribute("id"),
                Brand = brand,
                Name = (string)element.Attribute("name") ?? (string)element.Attribute("description"),
                Values = element.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value)
            };
        }
    }
}
