#region Using Directives

using MiviNor.Interface;

#endregion //Using Directives

namespace MiviNor.Client.Infrastructure.View_Models.Core
{
    /// <summary>
    /// Placeholder that only carries an expansion flag, with no content.
    /// </summary>
    public class DummyDropTargetViewModel : IExpandable
    {
        public bool IsExpanded
        {
            get; set;
        }
    }
}
