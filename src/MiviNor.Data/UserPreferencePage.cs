using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Preference page entry that is added to a History.
    /// </summary>
    public class UserPreferencePage : IUserPreferencePage
    {
        /// <summary>
        /// This class can only occur in a History and never as root, but has to implement the IHistoryPage as
        /// it will be added to the History.
        /// </summary>
        public bool IsRootPage => false;
    }
}
