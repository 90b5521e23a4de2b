namespace MiviNor.Interface
{
    /// <summary>
    /// Material information as held by the client.
    /// </summary>
    public interface IMaterialInfoExtended : IMaterialInfo
    {
    }
}
