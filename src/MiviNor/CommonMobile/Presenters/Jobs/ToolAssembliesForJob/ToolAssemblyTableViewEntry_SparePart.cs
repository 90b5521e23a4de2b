/*
 * Declares a spare-part table entry that passes 2 to its base constructor.
 */
namespace MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob
{
    public class ToolAssemblyTableViewEntry_SparePart : ToolAssemblyTableViewEntry_Base
    {
        public ToolAssemblyTableViewEntry_SparePart()
            : base(2)
        {
        }
    }
}
