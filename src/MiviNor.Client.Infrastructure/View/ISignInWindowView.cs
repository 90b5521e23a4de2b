using System.Waf.Applications;

namespace MiviNor.Client.Infrastructure.View
{
    /// <summary>
    /// Sign-in window; Hide keeps the instance alive so it can be shown again.
    /// </summary>
    public interface ISignInWindowView: IView
    {
        /// <summary>
        /// Displays the view as a modal dialog.
        /// </summary>
        bool? ShowDialog();

        /// <summary>
        /// Hide the view.
        /// </summary>
        void Hide();

        /// <summary>
        /// Close the view.
        /// </summary>
        void Close();
    }
}
