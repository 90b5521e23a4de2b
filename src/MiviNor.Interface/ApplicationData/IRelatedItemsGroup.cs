using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface.Models;
using MiviNor.Interface.Provider;
using MiviNor.Enumerations.Pub;
using Enumerations=MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface.ApplicationData
{
    /// <summary>
    /// Toolholder page must have the users selected item label: toolholder
    /// as well as the assembly item(s) currently connected.
    /// They both should live in side the RelatedItemsGroup object.
    /// </summary>
    public interface IRelatedItemsGroup
    {
        /// <summary>
        /// All fields are read-only except MatchingRelatedGroups, which is settable so matches can
        /// be attached afterwards.
        /// </summary>
        long RelatedAssemblyItemId { get;}
        long RelatedAssemblyItemParentNodeId { get;  }
        /// <summary>
        /// Null when no machine-side assembly item is linked.
        /// </summary>
        long? MachineSideAssemblyItemId { get; }
        Enumerations.Enum.Brand Brand { get; }                                      //this is the brand of this item, this could be "MS"
        Enumerations.Enum.Brand RelatedAssemblyItemBrand { get; }
        string Name { get; }  //Only non-null for MS R&D items that don't have interchange details attached to them.
        string ImageName { get; }
        string ArtworkImageName { get; }
        AssemblyToolItemSide Side { get; }
        AssemblyItemGroup ItemGroup { get;  }
        /// <summary>
        /// Port on the related item this group connects to.
        /// </summary>
        short PortNumber { get; }
        IEnumerable<IToolItemInfoExtended> Tools { get; }
        IGroupedFilters Filters { get; }
        long ToolItemId { get; }
        /// <summary>
        /// Untyped; callers must know its concrete type.
        /// </summary>
        object ToolItemGroup { get; }

        List<IRelatedItemsGroup> MatchingRelatedGroups { get; set; }
    }
}
