/*
 * Holds per-user settings kept in UserSettings.config and exposes them through one lazily created
 * instance. Each property reads or writes its value through the base class's GetString and
 * SetString. The proxy address, user name and Base64-encoded password can be read or written as a
 * group under the base class's _lock.
 */
using System;
using System.Text;
using MiviNor.Enumerations.Enum;
using MiviNor.Common.Core;

namespace MiviNor.Client.Infrastructure.AppSettings
{
	public sealed class UserSettingsConfiguration : AppSettingsConfiguration
	{
		private const string UserSettingsConfigFile = "UserSettings.config";

		/// <summary>
		/// Lazy in its default mode creates the instance only once, on the first read of Instance,
		/// even when several threads ask for it at the same time.
		/// </summary>
		private static readonly Lazy<UserSettingsConfiguration> __singleInstance = new Lazy<UserSettingsConfiguration>(() => { return new UserSettingsConfiguration(); });

		public static UserSettingsConfiguration Instance
		{
			get { return __singleInstance.Value; }
		}

		public string ProxyAddress
		{
			get { return GetString("ProxyAddress"); }
			set { SetString("ProxyAddress", value); }
		}

		public string ProxyUserName
		{
			get { return GetString("ProxyUserName"); }
			set { SetString("ProxyUserName", value); }
		}

		public string ProxyPassword
		{
			get
			{
				// If reading or decoding the stored text fails in any way, for example because it
				// isn't valid Base64, the getter returns an empty string instead of throwing.
				try
				{
					string base64EncodedValue = GetString("ProxyPassword");
					var data = System.Convert.FromBase64String(base64EncodedValue);
					return System.Text.Encoding.UTF8.GetString(data);
				}
				catch
				{
					return string.Empty;
				}
			}
			set
			{
				var data = System.Text.Encoding.UTF8.GetBytes(value);
				SetString("ProxyPassword", System.Convert.ToBase64String(data));
			}
		}

		public Brand DefaultBrand
		{
			get
			{
				string brand = GetString("DefaultBrand");
				Brand b;
				if (!Enum.TryParse(brand, out b))
				{
					return Brand.UnknownBrand;
				}

				return b;
			}
			set
			{
				// Assigning UnknownBrand leaves the stored brand unchanged. The getter also
				// returns UnknownBrand for stored text that doesn't parse.
				if (value != Brand.UnknownBrand)
				{
					SetString("DefaultBrand", value.ToString());
				}
			}
		}

		public bool DisableProxyAuthentication
		{
			get
			{
				return GetString("DisableProxyAuthentication").ToBoolOrDefault();
			}
		}

		internal UserSettingsConfiguration()
			: base(UserSettingsConfigFile)
		{
		}

		public void SetProxyCredentials(string proxyAddress, string userName, string password)
		{
			// Holding the lock means GetProxyCredentials can't read the three values partway
			// through an update.
			lock (_lock)
			{
				this.ProxyAddress = proxyAddress;
				this.ProxyUserName = userName;
				this.ProxyPassword = password;
			}
		}

		public void GetProxyCredentials(out string proxyAddress, out string userName, out string password)
		{
			lock (_lock)
			{
				proxyAddress = this.ProxyAddress;
				userName = this.ProxyUserName;
				password = this.ProxyPassword;
			}
		}

	}
}
