/*
 * Supplies the navigation bar model as a Task that callers must await.
 */
namespace MiviNor.CommonMobile.Interfaces
{
    using MiviNor.CommonMobile.Models;

    using System.Threading.Tasks;

    public interface IViewControllerWithTitleInfo
    {
        Task<NavigationBarModel> NavigationBarModel { get; }
    }
}
