using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;

using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common;
using MiviNor.Common.Core;

using Microsoft.Win32;
using System;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.UI.Services
{
  /// <summary>
  /// Provide a service for generating the required values for the SaveFileDialog
  /// </summary>
  [Export(typeof(IFileSaveAsDialogService))]
  class FileSaveAsDialogService : IFileSaveAsDialogService
  {
    /// <summary>
    /// Get the full path for a user selected file and path on the local machine
    /// </summary>
    /// <param name="defaultName">Default file name to append extensions to, cannot be null or whitespace</param>
    /// <param name="extensions">Collection of file extensions to search for, cannot be null or empty</param>
    /// <param name="initialDirectory">Optional initial search directory. If no value is defined the dialog's default directory is used</param>
    public string GetFilePath(string defaultName, IEnumerable<string> extensions, string initialDirectory = null)
    {
      return GetFilePath(defaultName, getDialogFilter(extensions), initialDirectory);
    }

    /// <summary>
    /// Get the full path for a user selected file and path on the local machine, the dialog filtered by the given filter
    /// </summary>
    public string GetFilePath(string defaultName, string filter, string initialDirectory = null)
    {
      //Initialize the save file dialog window
      var dialog = new SaveFileDialog
      {
        Filter = filter,
        FileName = defaultName,
      };

      //If there is a defined and valid initial directory, update the save file dialog to start there
      if (!string.IsNullOrEmpty(initialDirectory) && Directory.Exists(initialDirectory))
      {
        // This is only set when the folder exists. Otherwise the dialog opens at its own default
        // location.
        dialog.InitialDirectory = initialDirectory;
      }

      //If the user saved, return the path. Else, return an empty string
      if (dialog.ShowDialog() != true)
        return string.Empty;

      // This is the full path the user confirmed. Cancel gave an empty string above, while
      // GetFolderPath gives null on cancel.
      return dialog.FileName;
    }

    /// <summary>
    /// Get the full path for a user selected directory on the local machine
    /// </summary>
    /// <param name="initDir">Optional initial directory to open to. Defaults to the "Program Files (x86)" directory</param>
    public string GetFolderPath(string dialogTitle, string initDir = null)
    {
      //Initialize dialog box
      System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog
      {
        ShowNewFolderButton = false,
        Description = dialogTitle,
        SelectedPath = initDir.IsNullOrEmptyOrWhiteSpace() ? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) : initDir,
      };

      //Get the selected path from the user clicking Select
      if (folderDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        return null;
      
      //Return the newly selected folder path
      return folderDialog.SelectedPath;
    }

    /// <summary>
    /// Get the full path of an image file the user picks; an empty string when cancelled
    /// </summary>
    public string GetUploadImageFilePath(string title)
    {
      var dialog = new OpenFileDialog
      {
        Title = title,
        Filter = Resource.ImageFiles + "|*.png;*.jpg;*.jpeg;*.bmp;*.gif",
      };

      return dialog.ShowDialog() == true ? dialog.FileName : string.Empty;
    }

    /// <summary>
    /// Dynamically create a dialog filter string using the provided extension list
    /// </summary>
    /// <param name="extensions">String containing file type with wild card. Example: ".txt" (IE. The * included in supported file types is provided by class as a wild card and can be excluded from the extensions parameter.)</param>
    /// <returns>String containing a fully constructed filter value for use with the dialog box.</returns>
    private static string getDialogFilter(IEnumerable<string> extensions)
    {
      //Intialize the filter
      string filter = string.Empty;

      //Cycle through all of the values in the extensions array and append them to the filter
      foreach (string ext in extensions)
      {
        //Make sure the current extension has a value before adding it to the filter
        if (!ext.IsNullOrEmptyOrWhiteSpace())
        {
          //Since we do not know how many valid extensions in the array, appending a leading "|" is easier on the back end than find out if the last filter addition was a valid extension
          filter += filter.IsNullOrEmpty() ? string.Empty : "|";
          //Construct, format, and append the new extension filter. You cannot specify a default extension without at least one filter
          filter += String.Format(Resource.ObjectFileSaveDialogFilter, ext);
        }
      }

      // For example, {".txt", " ", ".csv"} gives two formatted entries joined by a single "|", and
      // the blank one is skipped. If every extension is blank the filter is an empty string.
      return filter;
    }
  }
}
