namespace MiviNor.Interface
{
    /// <summary>
    /// Common base of the interfaces implemented by those who want to react to change in the data.
    /// </summary>
    public interface IDataChangeNotification
    {
    }
}
