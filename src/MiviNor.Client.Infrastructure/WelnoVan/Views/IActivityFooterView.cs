using System.Waf.Applications;

namespace WelnoVan.Views
{
    /// <summary>
    /// Footer shown under an activity page.
    /// </summary>
    public interface IActivityFooterView : IView
    {
    }
}
