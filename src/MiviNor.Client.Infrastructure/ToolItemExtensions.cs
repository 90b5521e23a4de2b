/*
 * Extension methods that ask the current session's tool items provider whether a tool item is new
 * or preferred for a brand. Each resolves the session, gets that brand's provider and passes it
 * the item ID, returning false when the tool, its item, the session or the provider is missing.
 */
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.Infrastructure.Managers;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Data;

namespace MiviNor.Client.Infrastructure
{
    public static class ToolItemExtensions
    {
        // Check if the brand tool is new tool
        public static bool IsNew(this ToolItem tool)
        {
            if (tool == null || tool.Item == null) return false;

            var session = ApplicationObjectsProvider.Instance.Get<Interface.ISession>();
            if (session != null)
            {
                // Unlike IsPreferred, the brand comes from the current branding selection rather
                // than a parameter.
                var provider = session.Info.User.DataProvider.GetProvider<Interface.Provider.IToolItemsProvider>(ClientBranding.Instance.SelectedBrand.Brand);
                if (provider != null)
                    return provider.IsTreeItemNew(ClientBranding.Instance.SelectedBrand.Brand, tool.Item.ID);
            }

            return false;
        }

        /// <summary>
        /// The location list is handed by ref to the provider, which may replace it; early false
        /// returns leave it unchanged.
        /// </summary>
        public static bool IsPreferred(this ToolItem tool, Brand brand, ref List<IPreferredItemLocation> preferredItemLocations)
        {
            if (tool == null || tool.Item == null) return false;

            var session = ApplicationObjectsProvider.Instance.Get<Interface.ISession>();
            if (session != null)
            {
                var provider = session.Info.User.DataProvider.GetProvider<Interface.Provider.IToolItemsProvider>(brand);
                if (provider != null)
                    return provider.IsToolItemPreferred(brand, tool.Item.ID, ref preferredItemLocations);
            }

            return false;
        }
    }
}
