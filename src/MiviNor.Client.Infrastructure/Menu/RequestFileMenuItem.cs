/*
 * Menu item that keeps the IObjectFilesInfo of a requested file, passing header, command, icon, id
 * and optional file types to FileMenuItem with null for three other arguments.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using System.Collections.Generic;
using System.Windows.Input;

namespace MiviNor.Client.Infrastructure.Menu
{
    public class RequestFileMenuItem : FileMenuItem
    {
        public IObjectFilesInfo RequestFileInfo { get; private set; }

        public RequestFileMenuItem(string header, ICommand command, object icon, IObjectFilesInfo requestFileInfo, string uniqueId, List<FileType> fileTypes = null)
            : base(header, command, icon, null, uniqueId, null, fileTypes, null) => RequestFileInfo = requestFileInfo;
    }
}
