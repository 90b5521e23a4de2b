/*
 * Defines items that carry a display name, an English name and a secondary name, each readable and
 * writable, with no emptiness rule imposed.
 */
using System.ServiceModel;
using MiviNor.Client.Serializable.Api;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;

namespace MiviNor.Client.Services.Proxy
{
    public interface IItemName
    {
        string Name { get; set; }
        string NameEnglish { get; set; }
        string SecondaryName { get; set; }
    }
}
