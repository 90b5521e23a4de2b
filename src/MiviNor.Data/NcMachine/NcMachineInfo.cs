/*
 * Holds a machine's editable details in a property container keyed by PropId, while the id and
 * audit names are kept as ordinary auto-properties. The constructor sets every container value
 * through the public setters, so each keyed entry exists once construction finishes.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface.NcMachine;


namespace MiviNor.Data.NcMachine
{
    public class NcMachineInfo : PropertyContainerObject, INcMachineInfo
    {

        /// <summary>
        /// These are the same defaults that the NcMachine constructor uses for its optional
        /// arguments.
        /// </summary>
        public const string DefaultMachineName = "Default";
        public const string DefaultMachineNotes = "";
        public const int DefaultMachineCostPerHour = 0;
        public const string DefaultMachineMtConnectAddress = "";

        public long Id { get; private set; }

        public string Name
        {
            get { return GetProperty<string>(PropId.NcMachineName); }
            set { SetProperty(PropId.NcMachineName, value); }
        }

        public string Description
        {
            get { return GetProperty<string>(PropId.NcMachineDescription); }
            set { SetProperty(PropId.NcMachineDescription, value); }
        }

        /// <summary>
        /// The cost is stored as a decimal and turned back into int on reading, which truncates: a
        /// container value of 12.7 reads as 12. Values written through this setter make the round
        /// trip exactly.
        /// </summary>
        public int CostPerHour
        {
            get { return (int)GetProperty<decimal>(PropId.NcMachineCostPerHour); }
            set { SetProperty(PropId.NcMachineCostPerHour, (decimal)value); }
        }

        public string MtConnectAddress
        {
            get { return GetProperty<string>(PropId.NcMachineMtConnectAddress); }
            set { SetProperty(PropId.NcMachineMtConnectAddress, value); }
        }

        public decimal Efficiency
        {
            get { return GetProperty<decimal>(PropId.NcMachineEfficiency); }
            set { SetProperty(PropId.NcMachineEfficiency, value); }
        }

        /// <summary>
        /// These audit fields are plain auto-properties, not container entries, so they are not
        /// kept with the keyed values.
        /// </summary>
        public string CreatedBy { get; set; }
        public string LastModifiedBy { get; set; }

        /// <summary>
        /// Each argument goes through its setter, which writes to the container, so the getters
        /// never read a missing key.
        /// </summary>
        public NcMachineInfo(long id, string name, string description, int costPerHour, string mtConnectAddress, decimal efficiency)
        {
            Id = id;
            Name = name;
            Description = description;
            CostPerHour = costPerHour;
            MtConnectAddress = mtConnectAddress;
            Efficiency = efficiency;
        }
    }
}
