/*
 * Exposes a DAL view model plus two assignable tasks, one for UI loading work and one for non-UI
 * loading work.
 */
namespace MiviNor.CommonMobile.Interfaces
{
    using MiviNor._Stubs;
    using System.Threading.Tasks;

    public interface IModelWithDalViewModel
    {
        IAsyncEnabledViewModel DalViewModel { get; }

        Task NonUiLoadingTask { get; set; }

        Task LoadingTask { get; set; }
    }
}
