/*
 * Copies a material's group name and description once at construction, so later changes to the
 * material do not show; a null material leaves both null while Material stays null.
 */
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Material
{
    public class MaterialItemViewModel
    {
        string _materialGroup;
        public string MaterialGroup
        {
            get
            {
                return _materialGroup;
            }
        }

        string _description;
        public string Description
        {
            get
            {
                return _description;
            }
        }

        public IMaterialInfo Material { get; private set; }

        public MaterialItemViewModel(IMaterialInfo material)
        {
            _materialGroup = material?.GroupName;
            _description = material?.Description;

            Material = material;
        }
    }
}
