using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.Views.Workpiece;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using IMaterial = MiviNor.Interface.IMaterial;
using System.ComponentModel;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.Client.Infrastructure.ViewModels.Workpieces;
using MiviNor.Enumerations.Enum;
using System.ComponentModel.Composition.Hosting;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Material
{
    /// <summary>
    /// Helper class for workpiece material
    /// </summary>
    public static class WorkpieceMaterialHelper
    {
        /// <summary>
        /// The description text for "NoPreference" option
        /// </summary>
        private static readonly string _noPreferenceDescription = Resource.NoPreference;

        /// <summary>
        /// Gets parent materials (no NoPreference group items)
        /// </summary>
        /// <param name="materialService">The material service</param>
        /// <param name="brand">The brand</param>
        /// <returns>List of IMaterialDescription</returns>
        public static IList<IMaterialDescription> GetParentMaterials(IWorkpieceMaterialService materialService, Brand? brand = null)
        {
            IList<IMaterialDescription> materials = materialService.GetMaterialGroups(brand);
            if (materials == null)
            {
                return new List<IMaterialDescription>();
            }
            // Parent entries are those whose MajorMaterialGroup equals their MaterialGroup. A null
            // list from the service gives an empty list.
            return materials.Where(p => p.MajorMaterialGroup.Equals(p.MaterialGroup)).ToList();
        }

        /// <summary>
        /// Gets sub materials (NoPreference group items)
        /// </summary>
        /// <param name="materialService">The material service</param>
        /// <param name="brand">The brand</param>
        /// <returns>List of IMaterialDescription</returns>
        public static IList<IMaterialDescription> GetSubMaterials(IWorkpieceMaterialService materialService, Brand? brand = null)
        {
            IList<IMaterialDescription> materials = materialService.GetMaterialGroups(brand);
            if (materials == null)
            {
                return new List<IMaterialDescription>();
            }
            // Sub entries are those whose MaterialGroup differs from their MajorMaterialGroup.
            return materials.Where(p => !p.MaterialGroup.Equals(p.MajorMaterialGroup)).ToList();
        }

        /// <summary>
        /// Determines whether the specified material group code is minor material group.
        /// </summary>
        /// <param name="materialService">The material service.</param>
        /// <param name="matGroup">The material group code</param>
        /// <returns> <c>true</c> if material group code is not major, but is valid in the material group defined, otherwise <c>false</c>.</returns>
        public static bool IsMinorMaterialGroup(IWorkpieceMaterialService materialService, string matGroup)
        {
            IList<IMaterialDescription> materials = materialService.GetMaterialGroups();
            if (materials == null)
            {
                return false;
            }
            // This is true only when some entry has this code and a different major group. A code
            // that is its own major group gives false, and so does a null list. The service is
            // called without a brand.
            return materials.Any(p => !p.MajorMaterialGroup.Equals(matGroup) && p.MaterialGroup.Equals(matGroup));
        }

        /// <summary>
        /// Gets list of related (only sub materials except itself) for the specified material.
        /// </summary>
        /// <param name="material">The material instance.</param>
        /// <param name="materialService">The material service</param>
        /// <returns>List of IMaterialDescription</returns>
        public static IList<IMaterialDescription> GetRelatedMaterials(this IMaterial material, IWorkpieceMaterialService materialService)
        {
            IList<IMaterialDescription> materials = materialService.GetMaterialGroups();
            if (material != null)
            {
                IMaterialDescription description = materials.FirstOrDefault(p => p.MaterialGroup.Equals(material.Info.GroupName));
                if (description == null)
                {
                    // For an unknown group code, all minor groups are returned.
                    materials = new BindingList<IMaterialDescription>(materials.Where(p => !p.MaterialGroup.Equals(p.MajorMaterialGroup)).ToList());
                }
                else
                {
                    // For a major group this returns its minor groups. For a minor group it
                    // returns only its own description.
                    materials = description.MaterialGroup.Equals(description.MajorMaterialGroup)
                        ? new BindingList<IMaterialDescription>(materials.Where(p => p.MajorMaterialGroup.Equals(description.MaterialGroup) && !p.MaterialGroup.Equals(p.MajorMaterialGroup)).ToList())
                        : new BindingList<IMaterialDescription> { description };
                }
            }
            else
            {
                // With no material, all minor groups are returned.
                materials = new BindingList<IMaterialDescription>(materials.Where(p => !p.MaterialGroup.Equals(p.MajorMaterialGroup)).ToList());
            }

            return materials;
        }

        /// <summary>
        /// Gets list of related (only sub materials except itself) for the advisor.
        /// </summary>
        /// <param name="material">The material instance.</param>
        /// <param name="materialService">The material service</param>
        /// <returns>List of IMaterialInfo</returns>
        public static IList<IMaterialInfo> GetMaterialsForAdvisor(this IMaterial material, IWorkpieceMaterialService materialService)
        {
            IList<IMaterialDescription> allMaterials = materialService.GetMaterialGroups();
            IList<IMaterialDescription> materials = allMaterials.Where(p => !p.MaterialGroup.Equals(p.MajorMaterialGroup)).ToList();

            IList<IMaterialInfo> infoList = materials.Select(p => (IMaterialInfo)new MaterialInfo(p.MaterialGroup, p.Description)).ToList();
            if (material != null)
            {
                var materialGroup = allMaterials.FirstOrDefault(p => p.MaterialGroup.Equals(material.Info.GroupName));
                if (materialGroup == null)
                {
                    // For an unknown group code, all minor groups are returned.
                    return infoList;
                }
                if (!materialGroup.MaterialGroup.Equals(materialGroup.MajorMaterialGroup))
                {
                    // For a minor group, the material's own Info is returned unchanged.
                    return new List<IMaterialInfo> { material.Info };
                }
                // For a major group, its minor groups are returned as new MaterialInfo objects.
                return materials.Where(p => p.MajorMaterialGroup == materialGroup.MaterialGroup).Select(p => (IMaterialInfo)new MaterialInfo(p.MaterialGroup, p.Description)).ToList();
            }
            return infoList;
        }

        /// <summary>
        /// Converts material to machining feature item.
        /// </summary>
        /// <param name="material">The material</param>
        /// <returns> The machining feature item instance</returns>
        public static IMachiningFeatureEnumItem ToMachiningFeatureItem(this IMaterialDescription material)
        {
            // The label is "group - description", e.g. "P - Steel".
            return new MachiningFeatureEnumItem(material.MaterialGroup, string.Format("{0} - {1}", material.MaterialGroup, material.Description));
        }

        /// <summary>
        /// Creates the no preference material display information.
        /// </summary>
        /// <param name="noPrefMaterialGroupCode">The no preference material group code.</param>
        /// <returns>SelectableObject&lt;IMaterialInfo&gt;.</returns>
        public static SelectableObject<IMaterialInfo> CreateNoPreferenceMaterialDisplayInfo(string noPrefMaterialGroupCode)
        {
            // GetSelectableMaterials recognises this entry by comparing Description with
            // Resource.NoPreference.
            return new SelectableObject<IMaterialInfo>(new MaterialInfo(noPrefMaterialGroupCode, _noPreferenceDescription));
        }

        /// <summary>
        /// Creates the material information list.
        /// </summary>
        /// <param name="materials">The materials.</param>
        /// <returns>List&lt;SelectableObject&lt;IMaterialInfo&gt;&gt;.</returns>
        public static List<ISelectableObject<IMaterialInfo>> CreateMaterialInfos(IEnumerable<IMaterialDescription> materials)
        {
            var results = new List<ISelectableObject<IMaterialInfo>>();

            // Null input gives an empty list.
            if (materials == null) return results;

            foreach (var material in materials)
            {
                // A MaterialId that does not parse as an int, e.g. "abc", gives a null Id.
                results.Add(new SelectableObject<IMaterialInfo>(new MaterialInfo(material.MaterialGroup, material.Description,
                        int.TryParse(material.MaterialId, out int materialId) ? (int?)materialId : null, null, null, material.Brand)));
            }

            return results;
        }

        /// <summary>
        /// Creates the material information list.
        /// </summary>
        /// <param name="materials">The materials.</param>
        /// <returns>List&lt;SelectableObject&lt;IMaterialInfo&gt;&gt;.</returns>
        public static List<ISelectableObject<IMaterialInfo>> CreateMaterialInfos(IEnumerable<IMaterialDescriptionExt> materials)
        {
            var results = new List<ISelectableObject<IMaterialInfo>>();

            if (materials == null) return results;

            results.AddRange(materials.Select(ext => new SelectableObject<IMaterialInfo>(CreateMaterialInfoByMaterialDescriptionExt(ext))));

            return results;
        }

        /// <summary>
        /// Creates the default material information list.
        /// </summary>
        /// <param name="materialInfos">The material infos.</param>
        /// <returns>List&lt;ISelectableObject&lt;IMaterialInfo&gt;&gt;.</returns>
        public static List<ISelectableObject<IMaterialInfo>> CreateDefaultMaterialInfos(IEnumerable<IMaterialInfo> materialInfos)
        {
            var results = new List<ISelectableObject<IMaterialInfo>>();

            if (materialInfos == null) return results;

            results.AddRange(materialInfos.Select(m => new SelectableObject<IMaterialInfo>(m)));

            return results;
        }

        /// <summary>
        /// Gets the material display object from the job.
        /// </summary>
        /// <param name="jobInfo">The job information.</param>
        /// <param name="noPreferenceMaterialGroupCode">The no preference material group code.</param>
        /// <returns>IMaterialInfo.</returns>
        public static IMaterialInfo GetMaterialInfoFromJob(JobInfoEdit jobInfo, string noPreferenceMaterialGroupCode)
        {
            if (jobInfo == null)
            {
                return null;
            }

            // Material group is either no preference, or empty
            if (jobInfo.Material != null)
            {
                // A blank or NoPreference group gives null, so no material is shown for the job.
                if (string.IsNullOrWhiteSpace(jobInfo.Material.Info.GroupName)
                    || jobInfo.Material.Info.GroupName == noPreferenceMaterialGroupCode)
                {
                    return null;
                }
            }

            // A material is returned only when both GroupName and Description are set.
            return jobInfo.Material != null && jobInfo.Material.Info.GroupName != null && jobInfo.Material.Info.Description != null ? jobInfo.Material.Info : null;
        }

        /// <summary>
        /// Creates the material from display object.
        /// </summary>
        /// <param name="materialInfo">The material information.</param>
        /// <param name="noPreferenceCode">The no preference code.</param>
        /// <returns>IMaterial instance.</returns>
        public static IMaterial CreateMaterialFromDisplayObject(IMaterialInfo materialInfo, string noPreferenceCode)
        {
            if (materialInfo == null) return null;

            // NoPreference is stored as a material with a blank group and description.
            // GetMaterialInfoFromJob maps a blank group back to null.
            var isNoPreferenceMaterial = materialInfo.GroupName == noPreferenceCode;
            return isNoPreferenceMaterial
                ? (IMaterial)new MiviNor.Data.Material(new MaterialInfo(string.Empty, string.Empty))
                : new MiviNor.Data.Material((MaterialInfo)materialInfo);
        }

        /// <summary>
        /// Shows the advanced material option.
        /// </summary>
        /// <param name="allowMajorMaterialSelection">if set to <c>true</c> [allow major material selection].</param>
        /// <param name="brand">The brand.</param>
        /// <param name="supportedMaterials">The supported materials.</param>
        /// <returns>Task&lt;WorkpieceMaterialNodeViewModel&gt;.</returns>
        public static async Task<WorkpieceMaterialNodeViewModel> RequestAdvancedMaterialDescriptionFromUser(bool allowMajorMaterialSelection, Brand? brand = null, IEnumerable<string> supportedMaterials = null)
        {
            var container = ApplicationObjectsProvider.Instance.Get<CompositionContainer>();

            WorkpieceMaterialOptionsViewModel optionViewModel = null;
            // Without a composition container no dialog is shown and the result is null.
            if (container != null)
            {
                IWorkpieceMaterialOptionsView materialOptionsView = container.GetExportedValue<IWorkpieceMaterialOptionsView>();
                IWorkpieceMaterialService materialService = ApplicationObjectsProvider.Instance.Get<IWorkpieceMaterialService>();
                optionViewModel = new WorkpieceMaterialOptionsViewModel(materialOptionsView, materialService, brand, supportedMaterials);
            }

            if (optionViewModel == null)
            {
                return null;
            }

            // ShowOptions runs on a thread-pool thread and is awaited before the selection is
            // read.
            await Task.Run(() => optionViewModel.ShowOptions(allowMajorMaterialSelection));

            // A result comes back only when the user confirmed a choice. When major selection is
            // not allowed, a chosen major group also gives null.
            return optionViewModel.OptionSelected
                ? (allowMajorMaterialSelection || optionViewModel.ActiveMaterial.Material.MaterialGroup != optionViewModel.ActiveMaterial.Material.MajorMaterialGroup
                    ? optionViewModel.ActiveMaterial
                    : null)
                : null;
        }

        /// <summary>
        /// Creates the material.
        /// </summary>
        /// <param name="groupName">Name of the group.</param>
        /// <param name="description">The description.</param>
        /// <returns>IMaterial instance.</returns>
        public static IMaterial CreateMaterial(string groupName, string description)
        {
            return new MiviNor.Data.Material(new MaterialInfo(groupName, description));
        }

        /// <summary>
        /// Gets the major material group of minor group.
        /// </summary>
        /// <param name="materialService">The material service.</param>
        /// <param name="minorMaterialGroup">The minor material group.</param>
        public static IMaterialDescription GetMajorMaterialGroupOfMinorGroup(IWorkpieceMaterialService materialService, string minorMaterialGroup)
        {
            IList<IMaterialDescription> materials = materialService.GetMaterialGroups();
            if (materials == null)
            {
                return null;
            }
            // Finds the first entry with this code and returns the entry whose code is its major
            // group. It returns null when either is absent, and for a major code it returns that
            // same entry.
            return materials.Where(materialDescription => materialDescription.MaterialGroup == minorMaterialGroup).Select(materialDescription => materials.FirstOrDefault(m => m.MaterialGroup == materialDescription.MajorMaterialGroup)).FirstOrDefault();
        }

        /// <summary>
        /// Gets the selectable materials.
        /// </summary>
        /// <param name="materials">The materials.</param>
        /// <param name="materialBrand">The material brand.</param>
        /// <returns>BindingList&lt;ISelectableObject&lt;IMaterialInfo&gt;&gt;.</returns>
        public static BindingList<ISelectableObject<IMaterialInfo>> GetSelectableMaterials(List<ISelectableObject<IMaterialInfo>> materials, Brand materialBrand)
        {
            List<ISelectableObject<IMaterialInfo>> allItems = new List<ISelectableObject<IMaterialInfo>>();

            // With no materials the result is an empty list, and the service is never queried.
            if (!materials.AnyOpt())
            {
                return new BindingList<ISelectableObject<IMaterialInfo>>(allItems);
            }

            var materialService = ApplicationObjectsProvider.Instance.Get<IWorkpieceMaterialService>();
            var parentMaterials = GetParentMaterials(materialService, materialBrand);

            // Get the child material groups, which will be used to construct the entire hierarchy
            var childMaterials = GetSubMaterials(materialService, materialBrand);

            foreach (var parentMaterial in parentMaterials)
            {
                // Find the corresponding material part from 'materials'
                var parentMaterialItem = materials?.FirstOrDefault(m => m.ObjectData.GroupName == parentMaterial.MajorMaterialGroup);
                // A root is built only for parent groups that appear in the given materials. A
                // parent's MajorMaterialGroup equals its own MaterialGroup.
                if (parentMaterialItem != null)
                {
                    // The item passed in becomes the only child of a copy of itself, and its own
                    // children are attached below it.
                    var dummyRootGroupItem = CreateDummyRoot(parentMaterialItem);

                    // Find its corresponding child material groups
                    IList<IMaterialDescription> childGroups = GetSubGroups(parentMaterial.MajorMaterialGroup,
                        parentMaterial.Description, materialService);

                    foreach (var subMaterial in childGroups)
                    {
                        // Find the material part from 'materials'
                        var subMaterialItem = materials.Where(m => m.ObjectData.GroupName == subMaterial.MaterialGroup);

                        // Every entry with this group code is attached, since several entries can
                        // share a group with different standards or names. The Contains check
                        // keeps an item from being attached twice.
                        subMaterialItem.ToList().ForEach(m =>
                        {
                            if (!parentMaterialItem.SubGroups.Contains(m))
                            {
                                m.ParentObject = parentMaterialItem;
                                parentMaterialItem.SubGroups.Add(m);
                            }
                        });
                    }

                    allItems.Add(dummyRootGroupItem);
                }
            }

            // An item counts as unknown when its group name or its description is missing from the
            // brand's list; the two checks are independent. unknownMats is a deferred query, so it
            // is evaluated again at each use below.
            var allMaterialGroups = materialService.GetMaterialGroups(materialBrand).Select(a => a.MaterialGroup);
            var allMaterialDescriptions = materialService.GetMaterialGroups(materialBrand).Select(a => a.Description);

            // Step.0，handle unknown material for this brand
            var unknownMats = materials.Where(m => !allMaterialGroups.Contains(m.ObjectData.GroupName) ||
                !allMaterialDescriptions.Contains(m.ObjectData.Description));

            foreach (var unknown in unknownMats)
            {
                // The NoPreference item goes to index 0. The final sort also puts it first.
                var pos = unknown.ObjectData.Description == Resource.NoPreference ? 0 : allItems.Count;
                // An unknown item is hung under the entry whose group name is its first character,
                // e.g. "P12" goes under "P". Codes one character long never get a parent here.
                var parentMaterialItem = materials.FirstOrDefault(p =>
                    unknown.ObjectData.GroupName.Length > 1 && p.ObjectData.GroupName == unknown.ObjectData.GroupName.Substring(0, 1));
                if (parentMaterialItem == null)
                {
                    // With no such parent, the unknown item becomes a root of its own, at the
                    // front for NoPreference and at the end otherwise.
                    var dummyRootGroupItem = CreateDummyRoot(unknown);
                    allItems.Insert(pos, dummyRootGroupItem);
                }
                else
                {
                    if (!parentMaterialItem.SubGroups.Contains(unknown))
                    {
                        unknown.ParentObject = parentMaterialItem;
                        parentMaterialItem.SubGroups.Add(unknown);
                    }
                }
            }

            var majorGroups = parentMaterials.Select(p => p.MajorMaterialGroup);

            // Step.1，handle material group defined by 'major-level' but may not be defined by 'minor-level'

            var majorGroupItems = materials.Where(m => majorGroups.Contains(m.ObjectData.GroupName));
            // Major items already appear as roots, and their sub items that match on both group
            // and description are already attached, so both are kept out of the standalone roots
            // built below.
            var extraItemsToExclude = new List<ISelectableObject<IMaterialInfo>>(majorGroupItems);

            // For the 'major-level' materials to exclude, they must have no child mateiral groups (i.e. 切削性の良い鋼==>炭素鋼===>低炭素鋼)
            foreach (var by in majorGroupItems)
            {
                IList<IMaterialDescription> subMaterials = GetSubGroups(by.ObjectData.GroupName,
                    by.ObjectData.Description, materialService);

                materials.ForEach(m =>
                {
                    if (subMaterials.Any(s => s.MaterialGroup == m.ObjectData.GroupName && s.Description == m.ObjectData.Description))
                    {
                        extraItemsToExclude.Add(m);
                    }
                });
            }

            // Whatever was not placed as a parent, a child or an unknown item becomes its own
            // root. Except uses the default equality of the selectable objects.
            var restItems = materials.Except(extraItemsToExclude).Except(unknownMats);

            foreach (var r in restItems)
            {
                var dummyRootGroupItem = CreateDummyRoot(r);
                allItems.Add(dummyRootGroupItem);
            }

            // Sorting items to make sure the sequence is expected 
            var sortedItems = allItems.OrderByDescending(g => g.ObjectData.Description == Resource.NoPreference)
                .ThenBy(g => parentMaterials.FirstOrDefault(p => p.MaterialGroup == g.ObjectData.GroupName.Substring(0, 1))?.SequenceNumber ?? int.MaxValue)
                .ThenBy(g => childMaterials.FirstOrDefault(c => c.MaterialGroup == g.ObjectData.GroupName)?.SequenceNumber ?? int.MaxValue)
                .ThenBy(g => g.ObjectData.Id > 0 ? $"{g.ObjectData.Standard} - {g.ObjectData.Name}" : g.ObjectData.Description).ToList();

            // The roots are ordered by NoPreference entries first, then the sequence number of the
            // parent whose code equals the first character of the root's group name, then the
            // child sequence number, then "Standard - Name" for items with a positive Id or
            // Description otherwise; a missing sequence number sorts last through int.MaxValue.
            foreach (var parentMat in sortedItems)
            {
                foreach (var group in parentMat.SubGroups)
                {
                    // Each root holds one real item, and that item's SubGroups hold the children,
                    // so this re-sorts the children by child sequence number and then by the same
                    // label rule as the roots.
                    var sortedSubMatItems =
                        group.SubGroups.OrderBy(g => childMaterials.FirstOrDefault(c => c.MaterialGroup == g.ObjectData.GroupName)?.SequenceNumber ?? int.MaxValue)
                            .ThenBy(x => x.ObjectData.Id > 0 ? $"{x.ObjectData.Standard} - {x.ObjectData.Name}" : x.ObjectData.Description).ToList();

                    // The list is cleared and refilled rather than replaced, so the same SubGroups
                    // collection instance keeps the new order.
                    group.SubGroups.Clear();
                    sortedSubMatItems.ForEach(x => group.SubGroups.Add(x));
                }
            }

            return new BindingList<ISelectableObject<IMaterialInfo>>(sortedItems);
        }

        /// <summary>
        /// Creates the dummy root.
        /// </summary>
        /// <param name="realParentMaterialItem">The real parent material item.</param>
        /// <returns>ISelectableObject&lt;IMaterialInfo&gt;.</returns>
        private static ISelectableObject<IMaterialInfo> CreateDummyRoot(ISelectableObject<IMaterialInfo> realParentMaterialItem)
        {
            var materialInfo = realParentMaterialItem.ObjectData;
            // The sole purpose of this 'empty' group is to serve as a place holder item for the actual material group items in this particular industry branch. 
            // We use this 'empty' group item as a place holder, because we don't want to present the material group of a ANOTHER industry branch to our own Industry branch.
            var dummyRootGroupItem = new SelectableObject<IMaterialInfo>(new MaterialInfo(materialInfo.GroupName, materialInfo.Description, materialInfo.Id, materialInfo.Standard, materialInfo.Name, materialInfo.Brand));
            // The copy carries the same info as the real item, so the root shows the same label
            // while the real item sits one level down.
            realParentMaterialItem.ParentObject = dummyRootGroupItem;
            dummyRootGroupItem.SubGroups.Add(realParentMaterialItem);
            return dummyRootGroupItem;
        }

        /// <summary>
        /// Gets the sub groups.
        /// </summary>
        /// <param name="majorMaterialGroup">The major material group.</param>
        /// <param name="description">The description.</param>
        /// <param name="workpieceMaterialService">The workpiece material service</param>
        /// <returns>IList&lt;IMaterialDescription&gt;.</returns>
        private static IList<IMaterialDescription> GetSubGroups(string majorMaterialGroup, string description, IWorkpieceMaterialService workpieceMaterialService)
        {
            var par = CreateMaterial(majorMaterialGroup, description);
            if (par == null)
            {
                return new List<IMaterialDescription>();
            }

            // For a major group this yields its minor groups. For a minor group it yields only
            // that group, and for an unknown code it yields all minor groups.
            return par.GetRelatedMaterials(workpieceMaterialService);
        }

        /// <summary>
        /// Finds the second selectable material information from a selectable material information list.
        /// </summary>
        /// <param name="materials">The selectable material information list.</param>
        /// <param name="targetMaterial">The second material information instance.</param>
        /// <param name="ignoreBrand">Ignores the branding attribute.</param>
        /// <returns>The first selectable material information found from the given list.</returns>
        public static ISelectableObject<IMaterialInfo> FindMatchedSelectableMaterialInfo(List<ISelectableObject<IMaterialInfo>> materials, IMaterialInfo targetMaterial, bool ignoreBrand = true)
        {
            if (materials == null) return null;

            // A match needs equal group name and description, and the Ids must either both be
            // positive and equal or both be non-positive or missing. Name and Standard pass when
            // they are equal or when both sides agree on being blank or not. Brand is compared
            // only when ignoreBrand is false.
            return materials.FirstOrDefault(p =>
                // group name AND description AND ID (if both do not belong to default items) AND other details if needed -> FIND MATCH
                p.ObjectData.GroupName == targetMaterial?.GroupName && p.ObjectData.Description == targetMaterial?.Description
                    && ((p.ObjectData.Id > 0 && targetMaterial?.Id > 0 && p.ObjectData.Id == targetMaterial.Id) || !(p.ObjectData.Id > 0 || targetMaterial?.Id > 0))
                    && // ==> ID matched
                    (p.ObjectData.Name.IsNullOrEmptyOrWhiteSpace() == targetMaterial?.Name.IsNullOrEmptyOrWhiteSpace() || p.ObjectData.Name == targetMaterial?.Name)
                    // ==> target material name matched
                    && (p.ObjectData.Standard.IsNullOrEmptyOrWhiteSpace() == targetMaterial?.Standard.IsNullOrEmptyOrWhiteSpace() ||
                        p.ObjectData.Standard == targetMaterial?.Standard)
                // ==> target Standard matched
                && (ignoreBrand || p.ObjectData.Brand == targetMaterial?.Brand));
            // ==> target Brand matched
        }

        /// <summary>
        /// Creates the material description ext by material information.
        /// </summary>
        /// <param name="materialInfo">The material information.</param>
        public static MaterialDescriptionExt CreateMaterialDescriptionExtByMaterialInfo(IMaterialInfo materialInfo)
        {
            // A missing Id becomes a null MaterialId.
            var materialId = !materialInfo.Id.HasValue ? null : materialInfo.Id.ToStringOpt();

            // A null Brand is stored as default(Brand).
            return new MaterialDescriptionExt(new MaterialDescription { MaterialGroup = materialInfo.GroupName, MaterialId = materialId, Brand = materialInfo.Brand.GetValueOrDefault(), Description = materialInfo.Description }, Managers.ClientBranding.Instance.SelectedBrand.ShowMajorMatGroupOnly)
            {
                // generate an instance a new instance since 다양한 brand에서 동일한 그룹名, 동일한 素材의 의미, 다양한 규격을 만들수 있음
                MaterialStandard = materialInfo.Standard,
                MaterialName = materialInfo.Name
            };
        }

        /// <summary>
        /// Creates the material information by material description ext.
        /// </summary>
        /// <param name="ext">The ext.</param>
        /// <returns>IMaterialInfo</returns>
        public static IMaterialInfo CreateMaterialInfoByMaterialDescriptionExt(IMaterialDescriptionExt ext)
        {
            if (ext == null) return null;
            var materialId = int.TryParse(ext.Info.MaterialId, out int validId) ? (int?)validId : null;

            // When the Id is positive, MaterialName is used as the description instead of
            // Info.Description. A MaterialId that is not an integer gives a null Id.
            return new MaterialInfo(ext.Info.MaterialGroup, materialId > 0 ? ext.MaterialName : ext.Info.Description, materialId, ext.MaterialStandard, ext.MaterialName, ext.Info.Brand);
        }
    }
}
