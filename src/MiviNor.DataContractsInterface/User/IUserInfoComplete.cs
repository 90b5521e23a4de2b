namespace MiviNor.DataContractsInterface.User
{
    /// <summary>
    /// Contains detailed information about the current authorized user.
    /// </summary>
    public interface IUserInfoComplete
    {
        /// <summary>
        /// Basic properties about the user.
        /// </summary>
        IUserInfo UserInfo { get; set; }

        /// <summary>
        /// General User Preferences
        /// </summary>
        IUserPreferences UserPreferences { get; set; }

        /// <summary>
        /// Current workgroup, if any.
        /// </summary>
        IWorkgroupInfo CurrentWorkgroup { get; set; }

        /// <summary>
        /// User Profile dropdown list options.
        /// </summary>
        IUserProfileOptions UserProfileOptions { get; set; }
    }
}
