/*
 * Extension methods on Brand that return its display name from the enum description helper and its
 * publisher id by asking QueryContext about a list holding just that brand.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Config;
using MiviNor.Common.DrateDex;
namespace MiviNor.Common
{
    public static class BrandHelper
    {
        public static string ToDisplayName(this Brand brand)
        {
            return MiviNor.Enumerations.Enum.EnumDescription.Description(brand);
        } // ToDisplayName
        public static PublisherId GetPublisherId(this Brand brand)
        {
            return QueryContext.GetPublisherIdOfFirstBrand(new List<Brand> { brand }, default(PublisherId));
        } // GetPublisherId
    } // BrandHelper
} // MiviNor.Common
