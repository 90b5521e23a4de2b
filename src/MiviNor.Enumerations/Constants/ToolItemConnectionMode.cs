/*
 * Names the ways tool items connect; Connected (1) and AutoConnect (5), like FreeForm (2) and
 * AlwaysFreeForm (6), are separate values.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum ToolItemConnectionMode
    {
        Undefined   = 0,
        Connected   = 1,
        FreeForm    = 2,
        Normal = 3,
        Primary = 4,
        AutoConnect = 5,
        AlwaysFreeForm = 6,
        ConnectOrFreeFormWhenNecessary = 7,
    }
}
