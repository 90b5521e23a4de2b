/*
 * Holds the id, title and owner of a tool package; the shorter constructors chain to the full one,
 * with the id defaulting to 0 and the owner to null.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class ToolPackageInfo : IToolPackageInfo
    {
        public long Id { get; private set; }

        public string Title { get; private set; }

        public IUser Owner { get; private set; }

        public ToolPackageInfo(string title, IUser job, long id)
        {
            Id = id;
            Title = title;
            Owner = job;
        }
        public ToolPackageInfo(string title, IUser job)
            : this(title, job, 0)
        {

        }
        public ToolPackageInfo(string title)
            : this(title, null, 0)
        {

        }
    }
}
