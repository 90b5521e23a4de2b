using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// Drop down that also takes free text; without a selected value the text is the value.
    /// </summary>
    public class MachiningFeatureSearcheableMultiValuePropertyViewModel : MachiningFeatureMultiValuePropertyViewModel
    {
        public MachiningFeatureSearcheableMultiValuePropertyViewModel(IMachiningFeatureSearcheableMultiValuePropertyExt property)
            : base(property)
        {
        }

        public override string GetStringValue()
        {
            return Property.Value == null ? ((IMachiningFeatureSearcheableMultiValuePropertyExt)Property).TextValue : base.GetStringValue();
        }
    }
}
