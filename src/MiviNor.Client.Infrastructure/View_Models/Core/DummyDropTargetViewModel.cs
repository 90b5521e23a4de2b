#region Using Directives

using MiviNor.Interface;

#endregion //Using Directives

namespace MiviNor.Client.Infrastructure.View_Models.Core
{
    /// <summary>
    /// Placeholder drop target for the empty space below the rows: it only carries an expansion
    /// flag, with no content.
    /// </summary>
    public class DummyDropTargetViewModel : ItemBaseViewModel, IExpandable
    {
        public DummyDropTargetViewModel(IContext context, FolderViewModel parent)
            : base(context, parent)
        {
        }

        public override string Title => null;
    }
}
