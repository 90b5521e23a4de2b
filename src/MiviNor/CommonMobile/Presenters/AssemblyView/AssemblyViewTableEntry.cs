/*
 * A row of the assembly view table that narrows the inherited DalModel to
 * AssemblyToolItemViewModel. It adds flags and asynchronous callbacks for edit, delete and details
 * actions. These have internal setters, so code in this assembly fills them in after construction.
 */
using System;
using System.Threading.Tasks;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    public class AssemblyViewTableEntry : CatalogGradeOrderTableViewEntry
    {
        private readonly long _objectId;
        private readonly IToolAssembly _toolAssembly;

        /// <summary>
        /// The getter casts whatever the base holds. A null stays null, and a different
        /// AssemblyNodeViewModel subtype throws InvalidCastException.
        /// </summary>
        public new AssemblyToolItemViewModel DalModel
        {
            get { return (AssemblyToolItemViewModel) base.DalModel; }
            set { base.DalModel = value; }
        }
        public AssemblyViewTableEntry(long objectId, int deepLevel, IToolAssembly toolAssembly) : base(deepLevel)
        {
            _objectId = objectId;
            _toolAssembly = toolAssembly;
            // Details start disabled until a caller turns them on.
            IsDetailsEnabled = false;
        }

        public bool IsEditEnabled { get; internal set; }
        public Func<Task> Edit { get; internal set; }
        public bool IsDeleteEnabled { get; internal set; }
        public Func<Task> Delete { get; internal set; }
        public bool IsDownloadEnabled { get; internal set; }
        public Func<Task> Details { get; internal set; }
        public bool IsDetailsEnabled { get; internal set; }
    }
}
