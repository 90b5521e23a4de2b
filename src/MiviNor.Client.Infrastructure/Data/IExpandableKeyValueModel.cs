/*
 * A single read-write IsExpanded flag for models that can expand.
 */
namespace MiviNor.Client.Infrastructure.Data
{
    public interface IExpandableKeyValueModel
    {
        bool IsExpanded { get; set; }
    }
}
