/*
 * Describes an NC machine: an id, an image id, descriptive info built from constructor arguments,
 * and a list of spindles that changes through add and remove calls. Sharing, lock and ownership
 * state are plain settable values with no logic of their own.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.NcMachine;
using System.Collections.Generic;

namespace MiviNor.Data.NcMachine
{
    public class NcMachine : INcMachine
    {
        public long Id { get; private set; }

        public int ImageId { get; set; }

        public const int DefaultImageId = 0;

        public Units Units { get; set; }
        public INcMachineInfo MachineInfo { get; set; }
        public IList<INcSpindle> Spindles { get; private set; }

        public bool? IsShared { get; set; }
        public string CompatibilityVersion { get; set; }

        public ILockInfo LockInfo { get; set; }
        public bool? IsOwnedByCurrentUser { get; set; }

        /// <summary>
        /// The descriptive arguments go into a new NcMachineInfo with its own infoId, which is
        /// separate from this machine's id. Spindles always starts as an empty list, never null.
        /// </summary>
        public NcMachine(long id, long infoId, string name = "Default", string description = "",
              int costPerHour = 0, string mtConnectAddress = "", decimal efficiency = 0.0m, int imageId = DefaultImageId)
        {
            this.Id = id;
            this.MachineInfo = new NcMachineInfo(infoId, name, description, costPerHour, mtConnectAddress, efficiency);

            Spindles = new List<INcSpindle>();
            this.ImageId = imageId;
        }

        /// <summary>
        /// Duplicates are not checked, so adding the same spindle twice puts two entries in the
        /// list.
        /// </summary>
        public void AddSpindle(INcSpindle spindle)
        {
            Spindles.Add(spindle);
        }

        /// <summary>
        /// List.Remove takes out only the first equal entry. For a spindle that is not in the list
        /// it does nothing.
        /// </summary>
        public void RemoveSpindle(INcSpindle spindle)
        {
            Spindles.Remove(spindle);
        }

        /// <summary>
        /// This has the same effect as assigning ImageId through its public setter.
        /// </summary>
        public void SetImageId(int imageId)
        {
            this.ImageId = imageId;
        }
    }
}
