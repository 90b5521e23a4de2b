/*
 * Extension method that turns a ProductGroup into its localized tool-group caption.
 */
using MiviNor.Enumerations.Pub;

namespace MiviNor.Data
{
    public static class PropertyEnumHelper
    {
        public static string ToToolGroupName(this ProductGroup group)
        {
            // Six groups map to their own resource tags; every other value, including enum members
            // added later, yields an empty string rather than an exception, so an empty result
            // means the group has no caption here.
            switch (group)
            {
                case ProductGroup.SolidDrill:
                    return LocalizedResources.Get(LocalizedResources.Tags.DrillTool);
                case ProductGroup.ModularSolidDrill:
                    return LocalizedResources.Get(LocalizedResources.Tags.ModularDrillTool);
                case ProductGroup.IndexableEndMill:
                    return LocalizedResources.Get(LocalizedResources.Tags.IndexableMillTool);
                case ProductGroup.TurningTool:
                    return LocalizedResources.Get(LocalizedResources.Tags.TurningTool);
                case ProductGroup.SolidCarbideEndMill:
                    return LocalizedResources.Get(LocalizedResources.Tags.EndMillTool);
                case ProductGroup.IndexableDrill:
                    return LocalizedResources.Get(LocalizedResources.Tags.IndexableDrillTool);
                default:
                    return string.Empty;
            }
        }        
    }
}
