using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.User
{
    /// <summary>
    /// A section model shown on the right side of the job split view; the split view closes it
    /// when another section replaces it.
    /// </summary>
    public interface IEditJobSplitViewMainViewModel : IClosingAwareModel
    {
    }

    /// <summary>
    /// Marks a model made to be the main view model of a split view.
    /// </summary>
    public interface ISplitViewMainViewModel
    {
    }
}
