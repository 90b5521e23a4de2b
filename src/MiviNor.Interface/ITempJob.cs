namespace MiviNor.Interface
{
    /// <summary>
    /// Temporary job made for a catalog tool; it is not saved.
    /// </summary>
    public interface ITempJob : IJob
    {
    }
}
