/*
 * A navigable catalog node, identified by NodeId, that is a history page and can be cloned.
 */
using System;

namespace MiviNor.Interface
{
    public interface ISourceInfo : IHistoryPage, ICloneable
    {
        long NodeId { get; }
        long ChildCount { get; }
        string Name { get; }
        string NameEnglish { get; }
        bool IsTerminalNode { get; }
    }
}
