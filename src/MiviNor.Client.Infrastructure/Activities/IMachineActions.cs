/*
 * Declares commands for NC machines: listing, adding, editing, sending, opening and locking them.
 * It also hands out the INcMachineService and shows collaboration result errors.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Interface.NcMachine;
using MiviNor.Client.Infrastructure.Services;

namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IMachineActions
    {
        void ShowMachines();
        void AddMachine();

        void EditMachine(INcMachineExt machine);
        void SendMachine(INcMachineExt machine);

        INcMachineService GetNcMachineService();

        void LockActiveMachine();

        void OnOpenMachine(INcMachineExt machineExt);

        void ShowWorkgroupResultError(ICollaborationServiceResult result);
    }
}
