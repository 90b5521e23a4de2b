/*
 * Builds a row's download menu once, in the constructor, by filling MenuItems. Assembly rows get
 * entries from the assembly's own model complexities without a server call. Other rows are mapped
 * to an object id by ObjectIdOf, and the server's file list for that id is grouped into entries,
 * with a request entry added when no 3D file exists. HeaderOf supplies the entry labels, and a
 * menu left empty gets a single NoDownloads item.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.View_Models.Inventory;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Services.Proxy;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Menu
{
    /// <summary>
    /// Download menu of one row. An assembly row offers its models, one entry per complexity. An
    /// item offers the files the server lists for it, one entry per kind of model holding all its
    /// file types, and a request for a 3D model when it has none.
    /// </summary>
    public class ObjectFilesDownloadMenuProvider
    {
        public BindingList<IMenuItem> MenuItems { get; } = new BindingList<IMenuItem>();

        public ObjectFilesDownloadMenuProvider(KeyValueModel node)
        {
            // A null ModelComplexities list yields no entries, so the menu ends as NoDownloads.
            if (node is AssemblyViewModel assemblyRow)
            {
                // A high-resolution model is downloaded as a drawing, the others as 3D files.
                foreach (var complexity in assemblyRow.ToolAssembly.Info.ModelComplexities ?? new List<ModelComplexity>())
                {
                    var fileTypes = complexity == ModelComplexity.HighResolution ? new List<FileType> { FileType.Dwg } : new List<FileType> { FileType.Step, FileType.Stl };
                    // The file information carries only the first type, Dwg or Step; the full type
                    // list goes to the menu item as its last argument.
                    var info = new ObjectFileInformation { FileType = fileTypes[0], ModelComplexity = complexity, ModelDimension = ModelDimension._3D };
                    // The id appends the complexity name. The save filter joins one formatted
                    // ObjectFileSaveDialogFilter per type with '|', which gives two filter parts
                    // for Step and Stl.
                    MenuItems.Add(new FileMenuItem(HeaderOf(ModelDimension._3D, complexity), Commands.Commands.Download3DAssembly, null,
                        new List<IObjectFileInformationExt> { info }, "Download3DAssembly" + complexity,
                        string.Join("|", fileTypes.Select(ft => string.Format(Resource.ObjectFileSaveDialogFilter, ft))), fileTypes));
                }
            }
            else
            {
                long objectId = ObjectIdOf(node);
                // Unrecognised row types and rows without an id give 0 and skip the server call.
                if (objectId > 0)
                {
                    // The brand comes from the assembly node, else from the tool item's info, else
                    // from the client's default brand.
                    var brand = (node as AssemblyNodeViewModel)?.Brand ?? (node as ToolItemViewModel)?.Info?.Brand ?? ClientBranding.Instance.DefaultBrand;
                    var filesInfo = ApplicationObjectsProvider.Instance.Get<IToolSelectionClient>().MiviNorClient.ToolProductServiceClient.ListObjectFiles(objectId, null, brand);
                    // A null answer leaves no files, and because filesInfo stays null it adds no
                    // request entry either.
                    var files = filesInfo?.FilesInformation ?? new List<IObjectFileInformation>();
                    // Files that share dimension and complexity form one entry, except that SVG
                    // profiles are split off. A Step and an Stl file of one 3D kind share an
                    // entry, while an SvgProfile file of that kind gets its own.
                    foreach (var kind in files.GroupBy(f => new { f.ModelDimension, f.ModelComplexity, IsProfile = f.FileType == FileType.SvgProfile }))
                    {
                        // Files that already implement IObjectFileInformationExt are reused;
                        // others are copied field by field.
                        var infos = kind.Select(f => f as IObjectFileInformationExt ?? new ObjectFileInformation
                        {
                            FileId = f.FileId, FileName = f.FileName, FileType = f.FileType, ModelComplexity = f.ModelComplexity, ModelDimension = f.ModelDimension
                        }).ToList();
                        // Profile entries are labelled with the enum name. The id lists the file
                        // ids, so ids 12 and 15 give DownloadObjectFile12_15, and no save filter
                        // is passed.
                        MenuItems.Add(new FileMenuItem(kind.Key.IsProfile ? FileType.SvgProfile.ToString() : HeaderOf(kind.Key.ModelDimension, kind.Key.ModelComplexity),
                            Commands.Commands.DownloadObjectFile, null, infos, "DownloadObjectFile" + string.Join("_", infos.Select(i => i.FileId)), null,
                            infos.Select(i => i.FileType).Distinct().ToList()));
                    }

                    // All is true on an empty list, so a server answer with no files offers only
                    // the 3D request.
                    if (filesInfo != null && files.All(f => f.ModelDimension != ModelDimension._3D))
                    {
                        MenuItems.Add(new RequestFileMenuItem(Resource.Request3dModel, Commands.Commands.RequestModelFile, null, filesInfo, "RequestModelFile"));
                    }
                }
            }

            if (MenuItems.Count == 0)
            {
                MenuItems.Add(new MenuItem(Resource.NoDownloads));
            }
        }

        private static long ObjectIdOf(KeyValueModel node)
        {
            // Cases are tested in order, and the first matching type wins.
            switch (node)
            {
                case AssemblyToolItemViewModel toolItem: return toolItem.ToolItem.Info.ObjectId;
                case ToolLibraryItemViewModel libraryItem: return libraryItem.ObjectId;
                case InventoryNodeViewModel inventoryItem: return inventoryItem.ObjectId;
                case CatalogToolItemViewModel catalogItem: return catalogItem.ObjectId;
                case SparePartViewModel sparePart: return sparePart.ObjectId;
                case ToolItemViewModel product: return product.ToolItem?.Item.ID ?? 0;
                default: return 0;
            }
        }

        /// <summary>
        /// Heavy and light models and drawings have their own names; others read like "3D Model Low".
        /// </summary>
        private static string HeaderOf(ModelDimension dimension, ModelComplexity complexity)
        {
            switch (complexity)
            {
                case ModelComplexity.Heavy: return Resource.Heavy_3D_Models;
                case ModelComplexity.Light: return Resource.Light_Simulation_3D_Models;
                case ModelComplexity.HighResolution: return Resource.EngineeringDrawingBmg;
                default:
                    // Undefined parts are left out and the dimension loses its leading underscore,
                    // so an Undefined dimension and complexity give just the Model text.
                    return string.Join(" ", new[] { dimension == ModelDimension.Undefined ? null : dimension.ToString().TrimStart('_'), Resource.Model,
                        complexity == ModelComplexity.Undefined ? null : complexity.ToString() }.Where(s => s != null));
            }
        }
    }
}
