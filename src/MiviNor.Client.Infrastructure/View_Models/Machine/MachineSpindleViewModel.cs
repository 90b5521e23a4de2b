using MiviNor.Enumerations.Constants;
using MiviNor.Interface.NcMachine;

namespace MiviNor.Client.Infrastructure.View_Models.Machine
{
    /// <summary>
    /// A plain spindle; Spindle is null for one not saved yet.
    /// </summary>
    public class MachineSpindleViewModel : MachineComponentViewModel
    {
        public MachineSpindleViewModel(INcSpindle spindle)
            : base(spindle, PropId.NcSpindleName, PropId.NcSpindleMaxPower, PropId.NcSpindleMaxTorque, PropId.NcSpindleMaxSpeed)
        {
            Spindle = spindle;
        }

        public INcSpindle Spindle { get; }
    }
}
