using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Material;
using MiviNor.Client.Serializable.Api;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using KeyValueModel = MiviNor.Client.Infrastructure.Data.KeyValueModel;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// One row of the artwork page: a product of the leaf node with its catalogue properties, or
    /// the parent row of a composite product, which has no ToolItem and holds its parts in Items.
    /// </summary>
    public class ToolItemViewModel : KeyValueModel
    {
        /// <summary>Row of one product; info is the leaf's entry for it and may be null.</summary>
        public ToolItemViewModel(long objectId, Dictionary<PropId, string> properties, Dictionary<PropId, PropId> publisherPropertyMapping,
            IToolItemInfoExtended info, ITreeItemsLeafSourceInfo leafParentNode)
            : this(properties, publisherPropertyMapping, leafParentNode)
        {
            Info = info;
            ToolItem = new Data.ToolItem(null) { Item = new ItemBase(objectId), Name = Name, ImageName = info?.ImageName };
            IsBestFit = info?.IsBestFit == true;
            IsSelectable = true;
        }

        /// <summary>Parent row of a composite product; its values are those of its first part.</summary>
        public ToolItemViewModel(Dictionary<PropId, string> properties, Dictionary<PropId, PropId> publisherPropertyMapping, ITreeItemsLeafSourceInfo leafParentNode)
        {
            PublisherPropertyMapping = publisherPropertyMapping;
            ModelProperties = properties;
            LeafParentNode = leafParentNode;
            UpdateItemProperties();
        }

        /// <summary>Null for the parent row of a composite product.</summary>
        public Data.ToolItem ToolItem { get; }

        /// <summary>The leaf's entry for the product; used to add it to an assembly or send it.</summary>
        internal IToolItemInfoExtended Info { get; }

        public List<ToolItemViewModel> Items { get; } = new List<ToolItemViewModel>();

        /// <summary>The composite row this part belongs to; null for other rows.</summary>
        public ToolItemViewModel ParentGroup { get; set; }

        public ITreeItemsLeafSourceInfo LeafParentNode { get; }

        public bool IsBestFit { get; set; }

        public bool MakeToOrder { get; set; }

        public bool IsSelectable { get; set; }

        /// <summary>Unknown unless the product is in the user's library.</summary>
        public ToolLibraryType ToolLibraryType { get; set; }

        /// <summary>First-choice workpiece materials of the grade; empty when the row has no grade.</summary>
        public List<MaterialItem> Materials { get; } = new List<MaterialItem>();

        public List<MaterialItem> AlternateMaterials { get; } = new List<MaterialItem>();
    }
}
