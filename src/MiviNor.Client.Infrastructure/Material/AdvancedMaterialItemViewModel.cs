/*
 * Adds nothing to MaterialItemViewModel and hands the material straight to the base constructor.
 */
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Material
{
    public class AdvancedMaterialItemViewModel : MaterialItemViewModel
    {
        public AdvancedMaterialItemViewModel(IMaterialInfo material) : base(material)
        {
        }
    }
}
