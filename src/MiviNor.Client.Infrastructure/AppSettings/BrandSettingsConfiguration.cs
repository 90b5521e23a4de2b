/*
 * Binds the file-backed settings store to BrandSettings.config, so constructing one loads that
 * file from the user base directory.
 */
namespace MiviNor.Client.Infrastructure.AppSettings
{
    using System;
    using MiviNor.Common.Core;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Enumerations.User;
    using MiviNor.Interface;

    public class BrandSettingsConfiguration : AppSettingsConfiguration
    {
        #region Constants

        /// <summary>
        /// Public so other code can name the same file; the base class combines it with the user
        /// base directory.
        /// </summary>
        public const string BrandSettingsConfigFile = "BrandSettings.config";
        private const string PrivateLabelKey = "PrivateLabel";
        private const string DefaultBrandKey = "DefaultBrand";

        #endregion Constants

        #region Constructors

        /// <summary>
        /// Construction reads the file through the base constructor, which throws if the file
        /// exists but cannot be deserialized.
        /// </summary>
        public BrandSettingsConfiguration()
            : base(BrandSettingsConfigFile)
        {
        }

        #endregion Constructors

        #region Public Methods and Operators

        /// <summary>
        /// Always returns (MiviNor, None) and reads no file, whatever the config file holds.
        /// </summary>
        public static Tuple<ClientAppPrivateLabel, Brand> ReadBrandConfiguration()
        {
            ClientAppPrivateLabel privateLabel = ClientAppPrivateLabel.MiviNor;
            Brand defaultBrand = Brand.None;
            return new Tuple<ClientAppPrivateLabel, Brand>(privateLabel, defaultBrand);
        }

        #endregion Public Methods and Operators
    }
}
