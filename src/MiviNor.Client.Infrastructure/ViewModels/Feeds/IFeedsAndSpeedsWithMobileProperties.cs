/*
 * Exposes a read-only tool assembly to feeds-and-speeds view models.
 */
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    public interface IFeedsAndSpeedsWithMobileProperties
    {
        IToolAssembly ToolAssembly { get; }
    }
}
