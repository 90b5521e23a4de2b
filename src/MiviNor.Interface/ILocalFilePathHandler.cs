namespace MiviNor.Interface
{
    /// <summary>
    /// Core API for handling general File System c:\ paths
    /// </summary>
    /// <remarks>
    /// This interface is essentially a wrapper around the system.io.directory class, which means it's platform independent. 
    /// </remarks>
    public interface ILocalFilePathHandler
    {

        /// <summary>
        /// The base "personal" directory used for all filesystem operations
        /// </summary>
        string UserBaseDirectory { get; }
        /// <summary>
        /// The base "Machine" directory used for all filesystem operations
        /// </summary>
        string MachineBaseDirectory { get; }
        /// <summary>
        /// The current working directory.  Changing this value will affect all future file operations performed by the application.
        /// </summary>
        string CurrentDirectory { get; }
        /// <summary>
        /// The base directory where the users application folder is located.
        /// </summary>
        string ApplicationBaseDirectory { get; }

        /// <summary>
        /// Gets the user cache path.
        /// </summary>
        /// <param name="isCreatePathIfDoesNotExist">if set to <c>true</c> [is create path if does not exist].</param>
        /// <returns></returns>
        string GetUserCachePath(bool isCreatePathIfDoesNotExist);

        /// <summary>
        /// Gets the user application path.
        /// </summary>
        /// <param name="isCreatePathIfDoesNotExist">if set to <c>true</c> [is create path if does not exist].</param>
        /// <returns></returns>
        string GetUserApplicationPath(bool isCreatePathIfDoesNotExist);
    }
}
