using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies.ToolLibrary
{
    /// <summary>
    /// Message listing the custom tools of the given assemblies: one row per custom tool item with
    /// the assembly's name and the item's catalog and order numbers.
    /// </summary>
    public class CustomToolAssembliesViewModel : AsyncEnabledViewModel
    {
        public CustomToolAssembliesViewModel(IEnumerable<IToolAssembly> assemblies)
        {
            var rows = new List<KeyValueModel>();
            foreach (var assembly in assemblies)
            {
                // The tool items are walked from the machine side to the workpiece side.
                for (var toolItem = assembly.GetToolTreeRoot(true); toolItem != null; toolItem = toolItem.WorkpieceSideToolItemNeighbors?.FirstOrDefault())
                {
                    if (toolItem.Info.IsCustomTool)
                    {
                        rows.Add(new KeyValueModel
                        {
                            Name = assembly.Info.Title,
                            CatalogNumber = toolItem.Info.ProductInfo?.CatalogNumber,
                            OrderNumber = toolItem.Info.ProductInfo?.MaterialNumber
                        });
                    }
                }
            }

            AssemblyCustomToolDetails = rows;
        }

        public string CatalogNumberHeader => Resource.Designation;

        public string OrderNumberHeader => Resource.PartNumber;

        public List<KeyValueModel> AssemblyCustomToolDetails { get; }

        /// <summary>Closes the message with the answer yes (true).</summary>
        public ICommand YesCommand => new SimpleCommand(o => ClosePopupWindowTaskCompletionSource.TrySetResult(true));

        /// <summary>Closes the message with the answer no (false).</summary>
        public ICommand NoCommand => new SimpleCommand(o => ClosePopupWindowTaskCompletionSource.TrySetResult(false));
    }
}
