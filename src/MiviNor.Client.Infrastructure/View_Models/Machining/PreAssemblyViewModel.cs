/*
 * Turns an evaluated assembly into a top-level result row. Its tool items become child rows with
 * this row as parent, the same operation and the same rank, and ticking the row reports it to the
 * operation.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Machining
{
    /// <summary>
    /// A ranked assembly proposed for an operation, with its tool items as child rows. Selecting
    /// it tells the operation, which may have to recalculate what follows from the selection.
    /// </summary>
    public class PreAssemblyViewModel : ResultItemViewModel
    {
        public PreAssemblyViewModel(IRuleEvaluationResultToolAssemblyExt assembly, MachiningOperationViewModel parentOperation, int itemIndex)
            : base(null, assembly, parentOperation, itemIndex)
        {
            // Null tool items give no child rows.
            ResultToolItems = (assembly.ResultToolItems ?? new List<IRuleEvaluationResultToolItemExt>())
                .Select(p => new ResultItemViewModel(this, p, parentOperation, itemIndex)).ToList();
            // Sub groups follow the tool items in the same order.
            ProductSubGroups = (assembly.ResultToolItems ?? new List<IRuleEvaluationResultToolItemExt>()).Select(p => p.ProductSubGroup).ToList();
        }

        public List<ResultItemViewModel> ResultToolItems { get; }

        public List<ProductSubGroup> ProductSubGroups { get; }

        public FeedSpeedApplicationType ApplicationType => DataObject.Application;

        public CuttingCondition CuttingConditionForSpeed => DataObject.CuttingCondition;

        public override bool IsSelected
        {
            get { return base.IsSelected; }
            set
            {
                // Returning on an unchanged value keeps a repeated tick from reporting the
                // assembly again.
                if (base.IsSelected == value)
                {
                    return;
                }
                base.IsSelected = value;
                // Unticking never reports; the operation asks for a recalculation only when a
                // different assembly was picked before.
                if (value && ParentOperation != null)
                {
                    ParentOperation.OnAssemblySelected(this);
                }
            }
        }
    }
}
