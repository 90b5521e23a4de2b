/*
 * Adds an assignable loading task to a model that carries a navigation bar.
 */
namespace MiviNor.CommonMobile.Interfaces
{
    using System.Threading.Tasks;

    public interface IModelWithLoadingTask : IModel
    {
        Task LoadingTask { get; set; }
    }
}
