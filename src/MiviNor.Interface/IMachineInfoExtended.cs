namespace MiviNor.Interface
{
    /// <summary>
    /// Machine information as held by the client.
    /// </summary>
    public interface IMachineInfoExtended : IMachineInfo
    {
    }
}
