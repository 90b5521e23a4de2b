/*
 * A single settable flag for whether an item shows expanded.
 */
namespace MiviNor.Interface
{
    public interface IExpandable
    {
        bool IsExpanded { get; set; }
    }
}
