/*
 * Builds one level of the download menu from IMenuItem objects, wrapping each one in a
 * MenuItemWrapper. A file item that offers several formats is split into one entry per format.
 * Each wrapper builds its own child MenuItems with this instance as parent, so the whole tree is
 * built recursively at construction, and Parent lets a view walk back up. The same actions map is
 * passed to every wrapper and clone, so all levels share one lookup from commands to actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Enumerations.Enum;
using System.Windows.Input;

namespace MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems
{
    public class MenuItems
    {
        public IEnumerable<MenuItemWrapper> Items { get; private set; }
        public MenuItems Parent { get; private set; }

        public MenuItems(IEnumerable<IMenuItem> items, MenuItems parent, Dictionary<RoutedUICommand, Action<FileMenuItem>> actions = null)
        {
            Parent = parent;
            var list = new List<MenuItemWrapper>();
            foreach (var item in items)
            {
                if (item is FileMenuItem downloadFileMenuItem)
                {
                    // SaveDialogFilter uses the save-dialog layout of description and pattern
                    // parts separated by '|', and a null filter gives an empty array. More than
                    // two parts means more than one format. For example, "PDF|*.PDF|DXF|*.DXF"
                    // splits into four parts.
                    var filter = downloadFileMenuItem.SaveDialogFilter?.Split('|') ?? new string[] { };
                    if (filter.Count() > 2)
                    {
                        //it's a menu nested menu
                        if (downloadFileMenuItem.Items != null && downloadFileMenuItem.Items.Any())
                        {
                            list.Add(new MenuItemWrapper(downloadFileMenuItem, this, actions));
                        }
                        else //create for every type since there are no sub menus yet
                        {
                            // Each check compares whole parts exactly and case-sensitively, so a
                            // part written "*.pdf" or "*.PDF;*.DXF" adds no entry. The order of
                            // these checks sets the order of the entries. For example,
                            // "PDF|*.PDF|STEP|*.STP" gives a PDF entry followed by an STP entry.
                            if (filter.Contains("*.PDF"))
                                list.Add(CloneDownloadMenuItem(downloadFileMenuItem, FileType.Pdf, "PDF", actions));
                            if (filter.Contains("*.DXF"))
                                list.Add(CloneDownloadMenuItem(downloadFileMenuItem, FileType.Dxf, "DXF", actions));
                            if (filter.Contains("*.DWG"))
                                list.Add(CloneDownloadMenuItem(downloadFileMenuItem, FileType.Dwg, "DWG", actions));
                            if (filter.Contains("*.STP"))
                                list.Add(CloneDownloadMenuItem(downloadFileMenuItem, FileType.Step, "STP", actions));
                            if (filter.Contains("*.STL"))
                                list.Add(CloneDownloadMenuItem(downloadFileMenuItem, FileType.Stl, "STL", actions));
                            if (filter.Contains("*.SVG"))
                                list.Add(CloneDownloadMenuItem(downloadFileMenuItem, FileType.Svg, "SVG", actions));
                            if (filter.Contains("*.GDML"))
                                list.Add(CloneDownloadMenuItem(downloadFileMenuItem, FileType.Gdml, "GDML", actions));
                        }
                    }
                    else
                    {
                        // With zero or one format, the first DownloadFileInfos entry decides, so
                        // this path needs at least one info in the list.
                        if (downloadFileMenuItem.DownloadFileInfos[0].FileType != FileType.Unknown)
                        {
                            // A known file type becomes a single clone, labelled with the enum
                            // name of that type.
                            list.Add(CloneDownloadMenuItem(downloadFileMenuItem, downloadFileMenuItem.DownloadFileInfos[0].FileType,
                                downloadFileMenuItem.DownloadFileInfos[0].FileType.ToString(), actions));
                        }
                        else
                        {
                            // An Unknown type leaves the item as it is, inside a plain wrapper.
                            list.Add(new MenuItemWrapper(item, this, actions));
                        }
                    }
                }
                else
                {
                    // Items that are not file menu items are wrapped unchanged.
                    list.Add(new MenuItemWrapper(item, this, actions));
                }
            }
            Items = list;
        }

        private MenuItemWrapper CloneDownloadMenuItem(FileMenuItem downloadFileMenuItem, FileType fileType, string fileTypeAsString, Dictionary<RoutedUICommand, Action<FileMenuItem>> actions)
        {
            var header = downloadFileMenuItem.Header;
            // The format label is appended only if the header does not already contain it,
            // ignoring case. "Download" with "PDF" becomes "Download PDF", while "PDF drawing"
            // stays as it is.
            if (!header.ToLower().Contains(fileTypeAsString.ToLower()))
                header = header + " " + fileTypeAsString;
            // The clone gets shallow copies of the original's DownloadFileInfos. Setting the file
            // type on the first copy below therefore does not alter the original item's info
            // objects, or those of sibling clones made from the same item.
            var downloadMenuItem = new FileMenuItem(header, downloadFileMenuItem.Command, downloadFileMenuItem.Icon, downloadFileMenuItem.DownloadFileInfos
                    .Select(CloneObject).ToList(), "", fileTypeAsString.ToLower(), new List<FileType> { fileType },
                    null);

            (downloadMenuItem.DownloadFileInfos[0]).FileType = fileType;

            return new MenuItemWrapper(downloadMenuItem, this, actions);
        }

        /// <summary>
        /// Makes a shallow copy by calling Object.MemberwiseClone through reflection, because it is
        /// protected and cannot be called directly from here. Fields that reference other objects
        /// still point to the same instances. A null input returns null.
        /// </summary>
        private static T CloneObject<T>(T obj) where T : class
        {
            if (obj == null)
                return default(T);

            var inst = obj.GetType().GetMethod("MemberwiseClone",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            if (inst != null)
                return (T)inst.Invoke(obj, null);
            return default(T);
        }
    }
}
