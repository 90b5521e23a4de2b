namespace MiviNor.Interface
{
    /// <summary>
    /// The user preference page as an entry of the navigation history.
    /// </summary>
    public interface IUserPreferencePage : IHistoryPage
    {
    }
}
