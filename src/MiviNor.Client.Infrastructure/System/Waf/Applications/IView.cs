/*
 * Minimal view contract: a view exposes a settable data context object that binds it to its view
 * model.
 */
namespace System.Waf.Applications
{
    public interface IView
    {
        object DataContext { get; set; }
    }
}
