/*
 * String settings of a client app private label, at most one per ClientAppPrivateLabelSettingType
 * key.
 */
using MiviNor.Enumerations.Data;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IClientAppPrivateLabelSettings
    {
        Dictionary<ClientAppPrivateLabelSettingType, string> SingleStringSettings { get; }
    }
}
