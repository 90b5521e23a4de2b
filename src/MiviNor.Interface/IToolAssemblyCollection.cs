namespace MiviNor.Interface
{
    /// <summary>
    /// List of the tool assemblies of a job.
    /// </summary>
    public interface IToolAssemblyCollection : IAssemblyCollection
    {
    }
}
