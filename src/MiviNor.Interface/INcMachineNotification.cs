/*
 * Data-change notification with callbacks for a new current NC machine and a changed machine
 * pointer.
 */
using MiviNor.Interface.NcMachine;

namespace MiviNor.Interface
{
    public interface INcMachineNotification : IDataChangeNotification
    {
        void CurrentMachineChangedNotification(INcMachineExt machine);
        void MachinePointerChangedNotification(object pointer);
    }
}
