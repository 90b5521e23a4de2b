using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IToolAssemblyClient : IServiceClient
    {
        decimal GetToolItemExtensionLengthDelta(IApplicationSettings applicationSettings, IToolItemInfo toolItemInfo, Units unit);
        bool SetToolItemExtensionLengthDelta(IApplicationSettings applicationSettings, IToolItemInfo toolItemInfo, decimal extension, Units unit, OnResult<bool> result = null);
    }
}
