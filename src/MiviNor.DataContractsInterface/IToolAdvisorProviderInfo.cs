/*
 * Describes a tool advisor provider: its short id, type, publisher, own brand, name, and image and
 * logo ids. The list of tool brands it supports is held separately from its own Brand.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;

namespace MiviNor.DataContractsInterface
{

    public interface IToolAdvisorProviderInfo
    {
        short ProviderId { get; }
        ToolAdvisorProviderType ProviderType { get; }
        PublisherId PublisherId { get; }
        Brand Brand { get; }
        string Name { get; }
        int ImageId { get; }
        int LogoImageId { get; }
        List<Brand> SupportedToolBrands { get; }
    }
}
