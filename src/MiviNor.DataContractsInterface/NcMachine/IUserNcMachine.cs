/*
 * A user's NC machine: name, optional image id and compatibility version, with collaboration
 * status and activity info.
 */
namespace MiviNor.DataContractsInterface.NcMachine
{
    public interface IUserNcMachine : IDatabaseObject, ICollaborationStatus, IActivityInfo
    {
        string NcMachineName { get; set; }
        int? ImageId { get; set; }
        string CompatibilityVersion { get; set; }
    }
}
