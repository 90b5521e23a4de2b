namespace MiviNor.Interface
{
    /// <summary>
    /// List of the workholding assemblies of a job.
    /// </summary>
    public interface IWorkholdingAssemblyCollection : IAssemblyCollection
    {
    }
}
