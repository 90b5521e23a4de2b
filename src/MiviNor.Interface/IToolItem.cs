using System.Collections.Generic;

namespace MiviNor.Interface
{
    /// <summary>
    /// A node in the assembly tree, linked to the machine side and workpiece side.
    /// </summary>
    public interface IToolItem
    {
        /// <summary>
        /// Metadata information of the ToolItem
        /// </summary>
        IToolItemInfoExtended Info { get; }

        /// <summary>
        /// The history pointers
        /// </summary>
        IHistory<IHistoryPage> History { get; }

        /// <summary>
        /// One after the machine side port (port 0)
        /// </summary>
        IToolItem MachineSideToolItemNeighbor { get; }

        /// <summary>
        /// The list of tool item that is connected to it at port 1
        /// Ex: For a cutting Tool this would be tool holder
        /// Ex: For a Tool holder this would be a list of collet/seal/clamp
        /// Ex: For a Collet/Seal/Clamp etc this would be a Saddle
        /// </summary>
        IList<IToolItem> WorkpieceSideToolItemNeighbors { get; }

        /// <summary>
        /// It means that the debiting port for the current items is the last port for the current type of product in the assembly construction logic.
        /// Ex: For a cutting Tool this would be "Arbor Thread Adapter/any threaded end” or "End Cap/Shell Endmill”
        /// Ex: For a Tool holder this would be "<c>actual</c> toolholder part number”
        /// Ex: For a Collet/Seal/Clamp etc this would be “<c>actual</c> collet part number” or “<c>actual</c> Power clamp / motor mill collet”
        /// Ex: For a Saddle this would be EndMill Tool item
        /// </summary>
        bool IsExtremity { get; }
        /// <summary>
        /// These two calls switch the item between a replacing placeholder and a normal item.
        /// </summary>
        void ConvertToReplacingItem();
        void ConvertToNormalItem();
    }
}
