namespace MiviNor.Interface
{
    /// <summary>
    /// Offline tool assembly made from the tool catalog; it is not saved.
    /// </summary>
    public interface ITempToolAssembly : IToolAssembly
    {
    }
}
