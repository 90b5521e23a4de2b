/*
 * Helpers for the client tool product tree. They pick an image id for a tree node by image kind
 * and size, add grade and material group properties to item property lists, and convert filter
 * groups into client filter state. Every image lookup ends in RetrieveImageIdBySize, which reads
 * the node's ImageTypeToId map. FindToolProductTreeNodeImageId picks a default "Primary" image,
 * then lets the requested kind replace it. The filter conversion walks groups, then filters, then
 * each filter's units-based variants, and keeps only the variants that suit the requested unit
 * system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Serializable.Api;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts;
using MiviNor.DataContracts.Filters;
using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations;
using MiviNor.Data;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Client.Services.Utility
{
    public static class ToolProductTreeHelper
    {
        #region Dump

        /// <summary>
        /// Marked Conditional on DEBUG, so calls to it are removed from builds where that symbol is
        /// not defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void DumpTree(ClientIToolProductTree tree)
        {
        }
        #endregion
        
        /// <summary>
        /// Returns the first id listed for the image type, or null when the type is not a key.
        /// ImageTypeToId must be non-null, and a present key's list must hold at least one id, or
        /// this throws.
        /// </summary>
        public static string RetrieveImageIdBySize(ClientToolProductTreeNode productNode, NodeImageType imageType)
        {
            string retImageId = null;

            if (productNode.ImageTypeToId.ContainsKey(imageType))
                retImageId = productNode.ImageTypeToId[imageType][0];

            return retImageId;
        }

        /// <summary>
        /// Maps Original to ArtToolBig, Large to ArtToolMedium and Medium to ArtToolSmall. Any
        /// other size, such as Thumbnail, returns null.
        /// </summary>
        public static string RetrieveArtToolImageIdBySize(ClientToolProductTreeNode productNode, ImageSize imageSize)
        {

            string retImageId = null;

            if (imageSize == ImageSize.Original)
                retImageId = RetrieveImageIdBySize(productNode, NodeImageType.ArtToolBig);
            else if (imageSize == ImageSize.Large)
                retImageId = RetrieveImageIdBySize(productNode, NodeImageType.ArtToolMedium);
            else if (imageSize == ImageSize.Medium)
                retImageId = RetrieveImageIdBySize(productNode, NodeImageType.ArtToolSmall);

            return retImageId;
        }

        /// <summary>
        /// Uses the same size mapping as the art tool lookup, but for the ArtToolIso kinds: Medium
        /// to ArtToolIsoSmall, Large to ArtToolIsoMedium and Original to ArtToolIsoBig. Other sizes
        /// return null.
        /// </summary>
        public static string RetrieveArtIsoImageIdBySize(ClientToolProductTreeNode productNode, ImageSize imageSize)
        {

            string retImageId = null;

            if (imageSize == ImageSize.Medium)
                retImageId = RetrieveImageIdBySize(productNode, NodeImageType.ArtToolIsoSmall);
            else if (imageSize == ImageSize.Large)
                retImageId = RetrieveImageIdBySize(productNode, NodeImageType.ArtToolIsoMedium);
            else if (imageSize == ImageSize.Original)
                retImageId = RetrieveImageIdBySize(productNode, NodeImageType.ArtToolIsoBig);

            return retImageId;
        }


        public static string FindToolProductTreeNodeImageId(ClientToolProductTreeNode productNode, ImageType imageType, ImageSize imageSize)
        {

            string retImageId = null;

            // A null or empty map yields null without looking at the requested type or size.
            if (productNode.ImageTypeToId != null && productNode.ImageTypeToId.Count > 0)
            {
                string firstImage = null;
                // Takes the first id of the first key whose enum name contains "Primary", in
                // dictionary enumeration order. That id is the result for any combination the
                // branches below do not handle.
                foreach (var imageTypesIdPair in productNode.ImageTypeToId)
                {
                    if (string.IsNullOrEmpty(firstImage))
                        firstImage = imageTypesIdPair.Value[0];

                    if (Convert.ToString(imageTypesIdPair.Key).Contains("Primary"))
                    {
                        retImageId = imageTypesIdPair.Value[0];
                        break;
                    }
                }

                // These branches replace the primary id outright, even with null. For example,
                // Simple at Original returns the SimpleBig id or null, never the primary id.
                // Simple at any size other than Original or Thumbnail keeps the primary id, and so
                // does any image type other than the three handled here.
                if (imageType == ImageType.Simple)
                {
                    if (imageSize == ImageSize.Original) 
                        retImageId = RetrieveImageIdBySize(productNode, NodeImageType.SimpleBig);
                    else if (imageSize == ImageSize.Thumbnail) 
                        retImageId = RetrieveImageIdBySize(productNode, NodeImageType.Simple);
                }
                else if (imageType == ImageType.OSDrawing)
                {
                    retImageId = RetrieveImageIdBySize(productNode, NodeImageType.OSDrawing);
                }
                else if(imageType == ImageType.ArtTool)
                {
                    // If there is no ArtTool image for this size, it falls back to the ArtToolIso
                    // image of the same size.
                    retImageId = RetrieveArtToolImageIdBySize(productNode, imageSize);
                    if (string.IsNullOrEmpty(retImageId))
                        retImageId = RetrieveArtIsoImageIdBySize(productNode, imageSize);
                }

            }

            return retImageId;
        }



        /// <summary>
        /// Extends the OPV with material group informtion.
        /// </summary>
        /// <param name="tooItems">The tool items.</param>
        /// <param name="gradeMaterialGroupInfos">The grade material group infos.</param>
        /// <param name="cache">The property cache.</param>
        public static void ExtendOPVWithMaterialGradeInformation(Dictionary<long, List<IObjectPropertyValue>> tooItems,
            List<IGradeMaterialGroupInfo> gradeMaterialGroupInfos,
            PropertyCache cache)
        {
            // Each list value is extended in place and the dictionary itself is unchanged, which
            // is why adding entries during the loop over Keys is allowed. Each call appends new
            // entries and removes none, so running it twice on the same lists adds them twice.
            foreach (var key in tooItems.Keys)
            {
                    var tooItem = tooItems[key];
                    var catalogNumberOPV = tooItem.FirstOrDefault(p => p != null && (p.PropertyId == PropId.CatalogNumber || p.PropertyId == PropId.CatalogNumber_Old));
                    //Maintains the backwards compatibity changes until the Upc API is Updated
                    if (catalogNumberOPV == null)
                        catalogNumberOPV = tooItem.FirstOrDefault(p => p != null && (int)p.PropertyId == 1732);
                    // The StringValue of this property serves as the grade name in the lookup
                    // below.
                    var materialGroupOPV = tooItem.FirstOrDefault(p => p != null && p.PropertyId == PropId.MaterialGroupCode);
                    
                    // A missing property becomes an empty string, so the whitespace checks below
                    // treat it as absent.
                    string catalogNumber = catalogNumberOPV != null ? catalogNumberOPV.StringValue : "";
                    string grade = materialGroupOPV != null ? materialGroupOPV.StringValue : "";

                    IGradeMaterialGroupInfo gradeMgInfo = null;

                    // The grade takes priority and matches GradeName ignoring case. Only when
                    // there is no grade does the catalog number match CatalogName, and that match
                    // is case-sensitive. When both are blank, gradeMgInfo stays null.
                    if (!grade.IsNullOrEmptyOrWhiteSpace())
                    {
                        gradeMgInfo = gradeMaterialGroupInfos.FirstOrDefault(p => grade.Equals(p.GradeName, StringComparison.OrdinalIgnoreCase));
                    }
                    else if (!catalogNumber.IsNullOrEmptyOrWhiteSpace())
                    {
                        gradeMgInfo = gradeMaterialGroupInfos.FirstOrDefault(p => catalogNumber.Equals(p.CatalogName));
                    }

                    // A GradeDescription entry is added only when a matching info exists and its
                    // description is non-null.
                    if (gradeMgInfo != null)
                    {
                        var materialDescription = gradeMgInfo.GradeDescription;
                        if (materialDescription != null)
                            tooItem.Add(new ObjectPropertyValueExtended { PropertyId = PropId.GradeDescription, StringValue = materialDescription });
                    }

                    var materialGroup = cache.GetPropById(PropId.MaterialGroup);

                    var primaryGroups = new List<string>();
                    var secondaryGroups = new List<string>();

                    // The material group entry is added whenever the cache returns a TypedProperty
                    // for it, even with no match; in that case its value is an empty string.
                    // Example: primary groups P, M, P become "P,M".
                    if (materialGroup is TypedProperty)
                    {
                        if (gradeMgInfo != null)
                        {
                            primaryGroups = gradeMgInfo.PrimaryMaterialGroupInfos.Select(p => p.MaterialGroup).Distinct().ToList();
                        }
                        string mg = gradeMgInfo != null ? string.Join(",", primaryGroups) : string.Empty;
                        tooItem.Add(new ObjectPropertyValueExtended(materialGroup) { PropertyId = materialGroup.PropertyId, StringValue = mg });
                    }

                    var alternativeGroup = cache.GetPropById(PropId.MaterialAlternatesGroups);

                    // Alternate groups are deduplicated, then any group already listed as primary
                    // is removed. Example: alternates M, K with primaries P, M give "K". If the
                    // material group property was not a TypedProperty, primaryGroups stays empty
                    // and no alternate is removed.
                    if (alternativeGroup is TypedProperty)
                    {
                        if(gradeMgInfo != null)
                        {
                            secondaryGroups = gradeMgInfo.AltMaterialGroupInfos.Select(p => p.MaterialGroup).Distinct().ToList();
                            secondaryGroups = secondaryGroups.Except(primaryGroups).ToList();
                        }
                        var aMg = gradeMgInfo != null ? string.Join(",", secondaryGroups) : string.Empty;
                        tooItem.Add(new ObjectPropertyValueExtended(alternativeGroup) { PropertyId = alternativeGroup.PropertyId, StringValue = aMg });
                    }
                
            }
        }

        /// <summary>
        /// Properties the has value.
        /// </summary>
        /// <param name="callouts">The callouts.</param>
        /// <param name="propertyIndex">Index of the property.</param>
        /// <returns>True if property has value. False otherwise.</returns>
        public static bool PropertyHasValue(Dictionary<long, List<IObjectPropertyValue>> callouts, int propertyIndex)
        {
            // Reads each list by position, so every list must have more than propertyIndex entries
            // or this throws. Returns true if any item has a non-null value at that position, and
            // false for an empty dictionary.
            return callouts.Values.Any(list => list[propertyIndex] != null);
        }

        public static ClientFilterGroupStates CreateClientFilterGroupStates(IEnumerable<IFilterGroup<IFilterBase>> filters,
                                                                            Units desiredUnits)
        {
            // A null filter sequence yields an empty GroupStates list rather than null.
            return new ClientFilterGroupStates
            {
                GroupStates = filters == null
                               ? new List<ClientFilterGroupState>()
                               : filters.Select(filterGroup => CreateClientFilterGroupState(desiredUnits, filterGroup)).ToList()
            };
        }

        /// <summary>
        /// IsActive requires the variant to be selected and, for a hidden filter, also requires the
        /// filter to be active. Persist is set when the filter persists, is hidden, or has its
        /// variant selected. Example: a hidden, inactive filter whose variant is selected gets
        /// IsActive false and Persist true.
        /// </summary>
        public static ClientFilterGroupState CreateClientFilterGroupState(Units desiredUnits, IFilterGroup<IFilterBase> filterGroup)
        {
            // Produces one state per units-based variant that is compatible with desiredUnits,
            // flattened across all filters of the group. Incompatible variants are dropped.
            return new ClientFilterGroupState
            {
                GroupName = filterGroup.GroupName,
                IsExpanded = filterGroup.IsExpanded,
                FilterStates = filterGroup.Filters.SelectMany
                                            (filter => filter.UnitsBasedFilters
                                                             .Where(unitsBasedFilter =>
                                                                        unitsBasedFilter.Units
                                                                                        .IsCompatibleUnitsSystem(desiredUnits))
                                                             .Select(
                                                                     unitsBasedFilter =>
                                                                         new ClientFilterState
                                                                         {
                                                                             CurrentOperator = unitsBasedFilter.Operator,
                                                                             IsActive = (unitsBasedFilter.IsSelected)
                                                                                        && (!filter.IsHidden || filter.IsActive),
                                                                             FilterPropertyId = unitsBasedFilter.FilterPropertyId,
                                                                             Persist = (filter.Persist || filter.IsHidden) ||
                                                                                       unitsBasedFilter.IsSelected,
                                                                             IsHidden = filter.IsHidden,
                                                                             CurrentValue = CreateCurrentPropertyValueInformations(unitsBasedFilter)
                                                                         }))
                                                      .ToList()
            };
        }


        /// <summary>
        /// Returns null, not an empty list, when the filter has no current values. Each value is
        /// copied into a new PropertyValueInformation.
        /// </summary>
        public static List<PropertyValueInformation> CreateCurrentPropertyValueInformations(IFilterBase unitsBasedFilter)
        {
            var currentValue = unitsBasedFilter.CurrentValueInformation;
            if (currentValue == null)
                return null;

            return currentValue.Select(currentObject =>
                                       {
                                           // When the source is already a
                                           // PropertyValueInformation, its non-null Description,
                                           // MaterialStandard and StandardMaterialId carry over.
                                           // For other value types, those two material fields are
                                           // left null.
                                           var formattedBase = currentObject as PropertyValueInformation;

                                           return new PropertyValueInformation
                                           {
                                               Description = formattedBase?.Description ?? currentObject.Description,
                                               Images = currentObject.Images,
                                               NumericValue = currentObject.NumericValue,
                                               StringValue = currentObject.StringValue,
                                               MaterialStandard = formattedBase?.MaterialStandard,
                                               StandardMaterialId = formattedBase?.StandardMaterialId
                                           };
                                       })
                              .ToList();
        }
    }
}
