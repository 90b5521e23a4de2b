/*
 * Opens, closes and queries popup windows, each identified by its view model object. A popup can
 * be opened as a modal dialog or as a non-modal window.
 */
namespace MiviNor.Client.Infrastructure.Services
{
    public interface IWindowPopupService
    {
        void ShowDialog(object viewModel);
        void CloseDialog(object viewModel);
        void ShowNonModalDialog(object viewModel);
        bool IsDialogOpen(object viewModel);
    }
}
