using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Services
{
  /// <summary>
  /// Interface to open the file save/save as dialog.
  /// </summary>
  public interface IFileSaveAsDialogService
  {

    /// <summary>
    /// Gets the file path.
    /// </summary>
    /// <param name="defaultName">Default file name.</param>
    /// <param name="extensions">Extensions.</param>
    /// <param name="initialDirectory">Initial directory.</param>
    /// <returns>The file path.</returns>
    string GetFilePath(string defaultName, IEnumerable<string> extensions, string initialDirectory = null);

    /// <summary>
    /// Gets the file path.
    /// </summary>
    /// <param name="defaultName">Default file name.</param>
    /// <param name="filter">Filter.</param>
    /// <param name="initialDirectory">Initial directory.</param>
    /// <returns>The file path.</returns>
    string GetFilePath(string defaultName, string filter, string initialDirectory = null);

    /// <summary>
    /// Gets the folder path.
    /// </summary>
    /// <param name="dialogTitle">The title of the dialog.</param>
    /// <param name="initDir">The initial directory.</param>
    /// <returns>
    /// The folder path.
    /// </returns>
    string GetFolderPath(string dialogTitle, string initDir = null);

    /// <summary>
    /// Gets the file path for image files.
    /// </summary>
    /// <param name="title">The dialog title.</param>
    /// <returns>The file path to an image file.</returns>
    string GetUploadImageFilePath(string title);
  }
}
