/*
 * Names what a within search covers; NodesAndObjects is 3, which equals Objects and Nodes OR-ed.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum WithinTypes
    {
        None             = 0,
        Objects          = 1,
        Nodes            = 2,
        NodesAndObjects  = 3,
    }
}
