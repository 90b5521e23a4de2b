/*
 * Fixes the label, brand list and display name for one private label. Its support email comes from
 * the brand catalog's plugin setting for its brand, and the base default is kept when none comes
 * back. The website and all other members keep the base behaviour.
 */
using System.Collections.Generic;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Common.Core;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.User;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Data;

namespace MiviNor.Client.Services.ClientAppIdentity
{
    /// <summary>
    /// Identity for the BridaZo label, whose single brand is the _3dLive enum value.
    /// </summary>
    public class ClientIdentityBridaZo : ClientIdentityBase
    {
        public override ClientAppPrivateLabel PrivateLabel { get { return ClientAppPrivateLabel.BridaZo; } }

        /// <summary>
        /// A new list is created on every read, so changes made to the returned list are not kept.
        /// </summary>
        public override IList<Brand> SupportedBrands { get { return new ListThreadSafe<Brand> { Brand._3dLive }; } }
        public override string SupportEmailAddress { get { return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand._3dLive, BrandSettingType.SupportEmail) ?? base.SupportEmailAddress; } }

        public override string ApplicationName
        {
            get { return "3D Live"; }
        }
    }
}
