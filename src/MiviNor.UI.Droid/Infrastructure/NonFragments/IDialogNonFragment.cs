/*
 * Contract for a NonFragment shown as a dialog that can close on outside touch.
 */
namespace MiviNor.UI.Droid.Infrastructure.NonFragments
{
    public interface IDialogNonFragment
    {
        void Show();
        void Hide();

        bool DismissOnTouchOutside { get; }
    }
}
