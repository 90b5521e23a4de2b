/*
 * Holds one machining sequence group for a page; Initialize must be called with a non-null group,
 * which it stores and announces through a property change.
 */
using System;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// The machining sequences of one sequence group.
    /// </summary>
    public class MachiningSequencesListPageViewModel : ActivityViewModel
    {
        public MachiningSequencesListPageViewModel(IContext context)
            : base(context)
        {
        }

        public IMachiningSequenceGroup SequenceGroup { get; private set; }

        public void Initialize(IMachiningSequenceGroup sequenceGroup)
        {
            // Until Initialize runs, SequenceGroup is null.
            SequenceGroup = sequenceGroup ?? throw new ArgumentNullException(nameof(sequenceGroup));
            RaisePropertyChanged(nameof(SequenceGroup));
        }
    }
}
