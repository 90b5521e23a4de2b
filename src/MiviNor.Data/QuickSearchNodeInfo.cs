/*
 * Describes one quick-search node by id, description, terminal flag and image name; only ImageName
 * can change after construction.
 */
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class QuickSearchNodeInfo: IQuickSearchNodeInfo
    {
        public long Id { get; private set; }

        public string ImageName { get; set; }

        public string Description { get; private set; }

        public bool IsTerminal { get; private set; }

        public QuickSearchNodeInfo(long id, string description, bool isTerminal, string imageName)
        {
            Id = id;
            Description = description;
            IsTerminal = isTerminal;
            ImageName = imageName;
        }
    }
}
