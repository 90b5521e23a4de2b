namespace MiviNor.Interface.Provider
{
    /// <summary>
    /// Marks a data provider that IContext.GetProvider and IDataProvider.GetProvider can hand out.
    /// </summary>
    public interface IDataServiceProvider
    {
    }
}
