/*
 * Writes members of client objects by reflection, looking each member up by name at run time
 * instead of through a compiled setter. Three methods set a property and one sets the private
 * field _features.
 */
using System.Reflection;
using MiviNor.Brands.Ixrivik;
using MiviNor.Brands.Remote;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Services;
using MiviNor.Common.DrateDex;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.User;

namespace MiviNor.CommonMobile.Helpers
{
    public static class PropertySettersExtensions
    {
        public static void SetLanguageId(this QueryContext queryContext, LanguageId languageId)
        {
            var fieldName = "LanguageId";
            // GetProperty returns null when no public property has that name, so a renamed
            // property shows up here as a NullReferenceException.
            queryContext.GetType().GetProperty(fieldName).SetValue(queryContext, languageId, null);
        }

        public static void SetCanAccessEcommerce(this ClientBrandingItem clientBrandingItem, bool value)
        {
            var fieldName = "CanAccessECommerce";
            clientBrandingItem.GetType().GetProperty(fieldName).SetValue(clientBrandingItem, value, null);
        }

        public static void SetFeatures(this IxrivikPlugin ixrivikPlugin, DefaultFeatures features)
        {
            ixrivikPlugin.GetType().GetField("_features", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ixrivikPlugin, features);
        }

        public static void SetAppIdentity(this ApplicationConfiguration applicationConfiguration, ClientAppPrivateLabel privateLabel)
        {
            var fieldName = "AppIdentity";
            // The identity is built for ApplicationType.Unspecified and the given private label
            // before it is stored.
            var identity = Client.Services.ClientAppIdentity.ClientIdentityFactory.GenerateClientIdentity(ApplicationType.Unspecified, privateLabel);
            applicationConfiguration.GetType().GetProperty(fieldName, BindingFlags.Public | BindingFlags.Instance)
                                    .SetValue(applicationConfiguration, identity, null);
        }
    }
}
