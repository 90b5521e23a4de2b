using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Services
{
  /// <summary>
  /// This client side service is used to provide proper file and path information to the default user specified SaveFileDialog
  /// </summary>
  public interface IFileSaveAsDialogService
  {
    /// <summary>
    /// Get the full path for a user selected file and path on the local machine
    /// </summary>
    /// <param name="defaultName">Default file name to append extensions to, cannot be null or whitespace</param>
    /// <param name="extensions">Collection of file extensions to search for, cannot be null or empty</param>
    /// <param name="initialDirectory">Optional initial search directory. If no value is defined the dialog's default directory is used</param>
    string GetFilePath(string defaultName, IEnumerable<string> extensions, string initialDirectory = null);

    /// <summary>
    /// Get the full path for a user selected directory on the local machine
    /// </summary>
    /// <param name="initDir">Optional initial directory to open to. Defaults to the "Program Files (x86)" directory</param>
    string GetFolderPath(string dialogTitle, string initDir = null);
  }
}
