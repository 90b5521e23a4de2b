/*
 * A turret spindle that adds a tool capacity and a connections string.
 */
namespace MiviNor.Interface.NcMachine
{
    public interface INcTurret : INcSpindle
    {
        int MaxToolCapacity { get; set; }
        string Connections { get; set; }
    }
}
