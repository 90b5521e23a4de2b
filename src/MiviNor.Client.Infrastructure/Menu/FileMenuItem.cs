/*
 * A menu entry that also carries a list of file information objects. It is always created visible,
 * non-checkable, not a separator and without a tooltip, and it passes any child items on to the
 * base menu item.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Menu
{
    public class FileMenuItem : MenuItem
    {
        public List<IObjectFileInformationExt> DownloadFileInfos { get; private set; }

        public FileMenuItem(string header, ICommand command, object icon, List<IObjectFileInformationExt> downloadFileInfos, string uniqueId, string saveDialogFilter = null, List<FileType> fileTypes = null, IEnumerable<IMenuItem> items = null)
         : base(header, command, items, icon, false, true, false, null, uniqueId, saveDialogFilter, fileTypes)
        {
            // Stored exactly as passed, so a null list stays null.
            this.DownloadFileInfos = downloadFileInfos;
        }
    }
}
