/*
 * Dialog view whose ShowDialog can be awaited and yields a nullable bool. It does not extend
 * IView, so it has no data context.
 */
using System.Threading.Tasks;

namespace MiviNor.Client.Infrastructure.View_Interfaces
{

    public interface IIncompleteAssemblyView
    {
        Task<bool?> ShowDialog();
    }
}
