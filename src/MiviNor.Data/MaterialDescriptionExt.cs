/*
 * Wraps a material description with a combined display name and a group label taken from either
 * the major or the full material group.
 */
using System;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class MaterialDescriptionExt : IMaterialDescriptionExt
    {
        IMaterialDescription _info;
	    string _name;
		
        public IMaterialDescription Info { get { return _info; } }
        public string Name { get { return _name; } }
	    public string DisplayMaterialGroup { get; private set; }

		/// <summary>
		/// Placeholder instance named "-", and Info and DisplayMaterialGroup stay null.
		/// </summary>
		public MaterialDescriptionExt()
		{
		  _name = "-";
		}

        public MaterialDescriptionExt(IMaterialDescription material, bool showMajorMatGroupOnly)
        {
            if (material == null) throw new ArgumentNullException("material");
            _info = material;

            // For group "P1" and description "Steel" the name is "P1-Steel".
            _name = $"{material.MaterialGroup}-{material.Description}";
            DisplayMaterialGroup = showMajorMatGroupOnly ? _info.MajorMaterialGroup : _info.MaterialGroup;
        }

        public string MaterialStandard { get; set; }
        public string MaterialName { get; set; }
    }
}
