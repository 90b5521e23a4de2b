/*
 * An object property value that is also a database object, tagged with its property group id.
 */
namespace MiviNor.DataContractsInterface.NcMachine
{
    public interface IUserNcMachGroupPropertyValue : IObjectPropertyValue, IDatabaseObject
    {
        int NcMachinePropertyGroupId { get; set; }
    }
}
