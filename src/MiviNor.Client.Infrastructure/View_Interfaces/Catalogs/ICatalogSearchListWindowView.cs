/*
 * Catalog search list window that can be shown without blocking or as a modal dialog, hidden, or
 * closed.
 */
using System.Waf.Applications;

namespace MiviNor.Client.Infrastructure.View_Interfaces.Catalogs
{
    public interface ICatalogSearchListWindowView : IView
    {
        void Show();
        bool? ShowDialog();
        void Hide();
        void Close();
    }
}
