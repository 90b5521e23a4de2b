/*
 * Extension methods on Brand: one returns the enum's description text as its display name, the
 * other looks up its publisher by passing a one-element brand list to QueryContext.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Common.DrateDex
{
    public static class BrandHelper
    {
        public static string ToDisplayName(this Brand brand)
        {
            return (MiviNor.Enumerations.Enum.EnumDescription.Description(brand));

        }


        public static PublisherId GetPublisherId(this Brand brand)
        {
            return QueryContext.GetPublisherIdOfFirstBrand(new List<Brand>() { brand }, PublisherId.NONE);
        }
    }
}
