/*
 * Describes a quick-search node by id, description and image, and flags whether it is terminal.
 */
namespace MiviNor.Interface
{
    public interface IQuickSearchNodeInfo
    {
        long Id { get; }
        string Description { get; }
        bool IsTerminal { get; }
        string ImageName { get; set; }
    }
}
