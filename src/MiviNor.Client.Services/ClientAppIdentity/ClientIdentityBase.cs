/*
 * Supplies a client application's identity: display name, icon, support contacts, license texts,
 * feed URLs and server-driven settings, with defaults that each private-label subclass can
 * override. Subclasses fix the label and its brand list. BrandsEULAs, RssFeedUrls and
 * VersionUpgradeUrlBrandPrefix derive their values from that brand list, the first two through the
 * brand catalog service. Private-label settings are stored by SetPrivateLabelSettings and read
 * through GetPrivateLabelSettingValue, so values backed by settings stay null or false until that
 * call is made.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using MiviNor.Enumerations.User;
using MiviNor.DataContractsInterface;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Config;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Client.ServicesInterface.ClientAppIdentity;
using System.Windows.Media;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Common;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Services.ClientAppIdentity
{
	abstract public class ClientIdentityBase : IClientAppIdentity
	{
		private IList<string> _eulas;
		private IClientAppPrivateLabelSettings _clientAppPrivateLabelSettings;

		public abstract ClientAppPrivateLabel PrivateLabel { get; }
		public ApplicationType ApplicationType { get; protected set; }
		public virtual string SupportEmailAddress { get { return "support@toolcatalog.example"; } }
		public virtual string SupportWebsiteAddress { get { return "http://www.toolcatalog.example"; } }
		public virtual string ApplicationName { get { return "MiviNor"; } }
		public virtual ImageSource ApplicationIcon { get { return BitmapFrame.Create(new System.Uri(@"pack://application:8/MiviNorClientImageResources;component/Icons/MiviNorIcon.ico")); } }
		public virtual IList<string> BrandsEULAs
		{
			get
			{
				// The list is filled on the first read and reused afterwards, and later changes to
				// SupportedBrands are not picked up. A null catalog result leaves an empty cached
				// list that is never retried.
				if (_eulas == null)
				{
					_eulas = new List<string>();

					var eulas = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>().GetEULAs(SupportedBrands);

					if (eulas != null)
					{
						foreach (var eula in eulas)
						{
							_eulas.Add(eula);
						}
					}
				}

				return _eulas;
			}
		}
		/// <summary>
		/// An unset or blank value means false. Otherwise the lowercased value must equal "true",
		/// so "TRUE" gives true, while "yes" or " true" give false.
		/// </summary>
		public virtual bool IsAppAutoUpdateEnabledFromServer { get { var settingValue = GetPrivateLabelSettingValue(ClientAppPrivateLabelSettingType.IsAppAutoUpdateEnabled); return settingValue.IsNullOrEmptyOrWhiteSpace() ? false : string.Equals(settingValue.ToLower(), "true"); } }
		public abstract IList<Brand> SupportedBrands { get; }
		public virtual string AppEULA { get { return ClientLocalizableResources.Resource.License; } }
		/// <summary>
		/// A new list is built on each read. It is empty when the catalog service or its result is
		/// null.
		/// </summary>
		public virtual IList<string> RssFeedUrls { get { var rssCollection = new List<string>();  var rssFeeds = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetRssFeedsUrls(SupportedBrands); if (rssFeeds != null) { foreach (var rss in rssFeeds) { rssCollection.Add(rss); } } return rssCollection; } }
		/// <summary>
		/// Returns the first brand's enum name, or null when the list is null or empty.
		/// </summary>
		public virtual string VersionUpgradeUrlBrandPrefix { get { return SupportedBrands != null && SupportedBrands.Count > 0 ? SupportedBrands[0].ToString() : null; } }
		public virtual string LiveChatUrl { get { return ""; } }

		public virtual string GetPrivateLabelSettingValue(ClientAppPrivateLabelSettingType settingType)
		{
			// Returns null until settings have been supplied, and always for the Undefined type.
			if (_clientAppPrivateLabelSettings == null || settingType == ClientAppPrivateLabelSettingType.Undefined) return null;

			string settingValue;

			// For a missing key, TryGetValue leaves settingValue null, so absent settings also
			// read as null.
			_clientAppPrivateLabelSettings.SingleStringSettings.TryGetValue(settingType, out settingValue);

			return settingValue;
		}

		public void SetPrivateLabelSettings(IClientAppPrivateLabelSettings privateLabelSettings)
		{
			_clientAppPrivateLabelSettings = privateLabelSettings;
		}

		public IClientAppPrivateLabelSettings GetPrivateLabelSettings()
		{
			return _clientAppPrivateLabelSettings;
		}

		public void SetApplicationType(ApplicationType applicationType)
		{
			ApplicationType = applicationType;
		}
	}
}
