/*
 * Typed get and set of clipboard data, limited to reference types.
 */
namespace MiviNor.Client.Infrastructure.Services
{
    public interface IApplicationClipboardService
    {
        T Get<T>() where T : class;

        void Set<T>(T data) where T : class;
    }
}
