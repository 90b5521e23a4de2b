/*
 * Edit view with close, cancel, OK and default actions, plus a title, an icon resource name and a
 * validity flag.
 */
namespace WelnoVan.Views
{
    public interface IEditToolItemPropertyView
    {
        void OnClose();
        void OnCancel();
        void OnOk();
        void OnDefault();

        string Title { get; }
        string IconResource { get; }
        bool IsValid { get; }
    }
}
