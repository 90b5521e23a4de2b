/*
 * Generic Get and Set, chosen by type argument: Set stores any object, and Get returns a T and
 * accepts extra arguments.
 */
namespace MiviNor.Interface
{
    public interface IApplicationObjectsProvider
    {
        T Get<T>(params object[] objects);
        void Set<T>(object obj);
    }
}
