/*
 * Holds a material's standard, material code and id, with a display key built from the material
 * group of the attached description.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class MaterialNumberItem : IMaterialNumberItem
    {
        /// <summary>
        /// Key reads Description on every call, so it throws until Description and its Material are
        /// set; e.g. group "P", standard "ISO" and material "513" give "P - ISO-513".
        /// </summary>
        public string Key => $"{Description.Material.MaterialGroup} - {Standard}-{Material}";

        public IMaterialDescriptionItem Description { get; set; }
        public MaterialNumberItem(string standard, string material, int id)
        {
            Standard = standard;
            Material = material;
            MaterialId = id;
        }
        string Standard { get; set; }
        string Material { get; set; }
        int MaterialId { get; set; }
    }
}
