/*
 * Table row for a whole tool assembly at depth 0. Its action delegates and availability flags can
 * only be set from inside this assembly. DalModel is re-exposed as an AssemblyViewModel, and the
 * row counts as obsolete when that model reports obsolete tools.
 */
using System;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;

namespace MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob
{
    public class ToolAssemblyTableViewEntry_Assembly : ToolAssemblyTableViewEntry_Base, IObsoleteableTableViewEntry
    {
        private bool _feedsAndSpeedsAvailable;

        public Func<Task> Delete { get; internal set; }

        public Func<Task> Rename { get; internal set; }

        public Action Edit { get; internal set; }

        public Func<Task> Copy { get; internal set; }

        public Func<Task> ShowFeedsAndSpeeds { get; internal set; }

        public bool FeedsAndSpeedsAvailable
        {
            get => _feedsAndSpeedsAvailable;
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            internal set
            {
                _feedsAndSpeedsAvailable = value;
                OnPropertyChanged(nameof(FeedsAndSpeedsAvailable));
            }
        }
        /// <summary>
        /// The Lazy wrapper means the availability task is only created the first time Value is
        /// read, and every later read shares that same task.
        /// </summary>
        public Lazy<Task<bool>> FeedsAndSpeedsAvailableTask { get; internal set; }
        public MiviNor.Interface.IToolAssembly ToolAssembly => DalModel.ToolAssembly;

        public ToolAssemblyTableViewEntry_Assembly() : base(0)
        {
        }

        public new AssemblyViewModel DalModel
        {
            // The cast throws InvalidCastException if the base model holds any other type.
            get { return (AssemblyViewModel)base.DalModel; }
            set { base.DalModel = value; }
        }

        public bool HasObsoleteTools => DalModel.HasObsoleteTools;

        /// <summary>
        /// Mirrors HasObsoleteTools so that IObsoleteableTableViewEntry reads the assembly's own
        /// flag.
        /// </summary>
        public bool IsObsolete => HasObsoleteTools;
    }
}
