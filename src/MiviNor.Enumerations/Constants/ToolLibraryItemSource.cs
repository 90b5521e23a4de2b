/*
 * Names sources of tool library items; Assemblies is 0 and so the default, and it differs from
 * Assembly (4).
 */
namespace MiviNor.Enumerations.Constants
{
    public enum ToolLibraryItemSource
    {
        Assemblies = 0,
        CustomTool = 1,
        ToolBoss = 2,
        Workgroup = 3,
        Assembly = 4,
        ToolCatalogue = 5,
    }
}
