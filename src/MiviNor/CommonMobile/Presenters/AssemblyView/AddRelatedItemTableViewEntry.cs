using System;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.View_Models;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    /// <summary>
    /// Top-level table entry for adding a related item to a tool assembly.
    /// </summary>
    public class AddRelatedItemTableViewEntry: CatalogGradeOrderTableViewEntry
    {
        public Func<Task> Add { get; internal set; }

        /// <summary>
        /// The base DalModel is cast on read, so it must hold an AddRelatedItemViewModel or the
        /// getter throws.
        /// </summary>
        public AddRelatedItemViewModel DalModel
        {
            get { return (AddRelatedItemViewModel)base.DalModel; }
            set { base.DalModel = value; }
        }

        public AddRelatedItemTableViewEntry() : base(0)
        {
        }
    }
}
