/*
 * One call fetches feed-and-speed defaults for a tool assembly from a brand, units and a material
 * group string, with an optional callback.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IMaterialServiceClient : IServiceClient
    {
        IFeedAndSpeedDefaults GetDefaultsForFeedAndSpeed(IApplicationSettings applicationSettings, Brand brand, Units units, long toolAssemblyId, string matGroup, OnResult<IFeedAndSpeedDefaults> cb = null);
    }
}
