using MiviNor.Enumerations.Constants;

namespace MiviNor.Data
{
  using Interface;
  using System.Collections.Generic;

  /// <summary>
  /// A tool item info
  /// </summary>
  public class ToolItem : IToolItem
  {

    /// <summary>
    /// Gets the info.
    /// </summary>
    public IToolItemInfoExtended Info
    {
      get; private set;
    }

    public IHistory<IHistoryPage> History
    {
      get; private set;
    }

    /// <summary>
    /// Gets the tool item neighbor on machine.
    /// Null if the neighbor is the machine itself.
    /// </summary>
    public IToolItem MachineSideToolItemNeighbor
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets whether the tool item is the extremity
    /// or not
    /// </summary>
    public bool IsExtremity
    {
      get
      {
        // Both Extremity and ExternalExtremity count as an extremity, and so do the machine-side and
        // workpiece-side ends, as the assembly's tree marks them; an item without Info never does.
        return null != Info && (AssemblyToolItemSide.Extremity == Info.Side || AssemblyToolItemSide.ExternalExtremity == Info.Side
            || AssemblyToolItemSide.OtherModuleMachineNeighbor == Info.Side || AssemblyToolItemSide.OtherModuleWorkpieceNeighbor == Info.Side);
      }
    }

    /// <summary>
    /// Set only by the constructor that takes a neighbour list; the other constructors leave it
    /// null.
    /// </summary>
    public IList<IToolItem> WorkpieceSideToolItemNeighbors
    {
      get;
      private set;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="toolItemInfoExtended">Info</param>
    /// <param name="machineSideToolItemNeighbor">Tool item at machine side</param>
    /// <param name="history">History</param>
    public ToolItem(IToolItemInfoExtended toolItemInfoExtended, IToolItem machineSideToolItemNeighbor, IHistory<IHistoryPage> history)
    {
      MachineSideToolItemNeighbor = machineSideToolItemNeighbor;
      Info = toolItemInfoExtended;
      History = history;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="toolItem">Tool item</param>
    /// <param name="workpieceSideToolItemNeighbors">Workpiece Side tool item neighbor</param>
    public ToolItem(IToolItem toolItem, IList<IToolItem> workpieceSideToolItemNeighbors)
    {
      WorkpieceSideToolItemNeighbors = workpieceSideToolItemNeighbors;
      MachineSideToolItemNeighbor = toolItem.MachineSideToolItemNeighbor;
      Info = toolItem.Info;
      History = toolItem.History;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="toolItemInfo">Info</param>
    public ToolItem(ToolItemInfo toolItemInfo) : this(toolItemInfo, null, null)
    {
    }

    /// <summary>
    /// Replaces Info with a replacing wrapper whose compatibility starts at None; the item itself
    /// keeps its identity and neighbours.
    /// </summary>
    public void ConvertToReplacingItem()
    {
      Info = new ReplacingToolItemInfo(Info, ToolReplaceCompatibility.None);
    }

    public void ConvertToNormalItem()
    {
      // Rebuilds Info as a plain ToolItemInfo from the current one, which undoes
      // ConvertToReplacingItem.
      Info = new ToolItemInfo(Info);
    }
  }
}
