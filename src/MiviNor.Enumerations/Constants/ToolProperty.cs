/*
 * Names tool properties, with CuttingDiameter as value 0 and so the default.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum ToolProperty
    {
        CuttingDiameter = 0,
        OrderNumber = 1,
        CatalogNumber = 2,
        CornerRadius = 3,
    }
}
