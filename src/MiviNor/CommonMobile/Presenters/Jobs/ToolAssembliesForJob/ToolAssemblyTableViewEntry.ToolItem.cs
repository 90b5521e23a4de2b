/*
 * Table row for a single item inside an assembly, created at depth 1, below the assembly rows at
 * depth 0. It carries a details action, an obsolete flag and part-number editability, all set
 * internally.
 */
using System;

namespace MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob
{
    public class ToolAssemblyTableViewEntry_ToolItem : ToolAssemblyTableViewEntry_Base, IObsoleteableTableViewEntry
    {
        public Func<System.Threading.Tasks.Task> ShowDetails { get; internal set; }

        public ToolAssemblyTableViewEntry_ToolItem() : base(1)
        {
        }

        public bool IsObsolete { get; internal set; }

        public bool CustomerPartNumberEditable { get; internal set; }
    }
}
