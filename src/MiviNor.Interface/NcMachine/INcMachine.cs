/*
 * NC machine with units, sharing, lock and ownership state, descriptive info and its spindles.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.Interface.NcMachine
{
    public interface INcMachine
    {
        long Id { get; }
        int ImageId { get; set; }
        Units Units { get; set; }
        bool? IsShared { get; set; }
        string CompatibilityVersion { get; set; }
        ILockInfo LockInfo { get; set; }
        bool? IsOwnedByCurrentUser { get; set; }
        INcMachineInfo MachineInfo { get; set; }
        /// <summary>
        /// The list is get-only, so spindles are changed through AddSpindle and RemoveSpindle.
        /// INcTurret instances fit here because INcTurret extends INcSpindle.
        /// </summary>
        IList<INcSpindle> Spindles { get; }
        void AddSpindle(INcSpindle spindle);
        void RemoveSpindle(INcSpindle spindle);
    }
}
