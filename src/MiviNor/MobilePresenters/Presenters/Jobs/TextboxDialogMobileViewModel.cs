using MiviNor.Client.Infrastructure.View_Models.Dialogs;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.MobilePresenters.Presenters.Jobs
{
    /// <summary>
    /// Mobile model of the read-only text dialog; the title and text come from the wrapped model.
    /// </summary>
    public class TextboxDialogMobileViewModel : ModelBase
    {
        public TextboxDialogMobileViewModel(TextboxDialogViewModel dalViewModel)
        {
            DalViewModel = dalViewModel;
        }

        public TextboxDialogViewModel DalViewModel { get; private set; }

        public FormattedText Content
        {
            get { return DalViewModel.Content; }
        }
    }
}
