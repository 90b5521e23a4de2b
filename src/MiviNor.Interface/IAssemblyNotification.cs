/*
 * Extends the data-change notification contract with a callback that receives the tool assembly
 * whose pointer changed.
 */
using MiviNor.Enumerations;

namespace MiviNor.Interface
{
    public interface IAssemblyNotification : IDataChangeNotification
    {
        void AssemblyPointerChangedNotification(IToolAssembly toolAssembly);
    }
}
