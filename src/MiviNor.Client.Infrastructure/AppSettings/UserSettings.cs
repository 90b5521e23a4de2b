/*
 * Reads and writes user-scoped settings held by Properties.User.Default. Every setter saves at
 * once through SaveUserSettings, which logs and swallows any failure. A value that fails to
 * persist therefore still stays in memory for the rest of the session.
 */
namespace MiviNor.Client.Infrastructure.AppSettings
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    using MiviNor.Client.Services.Utility;
    using MiviNor.Common.Core;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Enum;

    public static class UserSettings
    {
        #region Public Properties

        public static Brand DefaultBrand
        {
            get
            {
                string defaultBrandValue = MiviNor.Client.Infrastructure.Properties.User.Default.DefaultBrand;
                Brand brand;
                // Enum.TryParse is case-sensitive here and also accepts numeric text, so '2'
                // yields a Brand with value 2 even if no member has that value. Null, empty or
                // unknown names give Brand.None.
                return !Enum.TryParse(defaultBrandValue, out brand) ? Brand.None : brand;
            }

            set
            {
                // Brand.None is ignored, so this setter cannot clear a stored default brand.
                if (value == Brand.None)
                {
                    return;
                }

                MiviNor.Client.Infrastructure.Properties.User.Default.DefaultBrand = value.ToString();

                SaveUserSettings();
            }
        }

        public static bool IsAutoUpdateEnabled
        {
            get
            {
                return MiviNor.Client.Infrastructure.Properties.User.Default.IsAutoUpdateEnabled;
            }

            set
            {
                MiviNor.Client.Infrastructure.Properties.User.Default.IsAutoUpdateEnabled = value;

                SaveUserSettings();
            }
        }

        public static string Language
        {
            get
            {
                return MiviNor.Client.Infrastructure.Properties.User.Default.Language;
            }

            set
            {
                MiviNor.Client.Infrastructure.Properties.User.Default.Language = value;

                SaveUserSettings();
            }
        }

        public static string PreviousLoginEmail
        {
            get
            {
                return MiviNor.Client.Infrastructure.Properties.User.Default.PreviousLoginEmail;
            }

            set
            {
                MiviNor.Client.Infrastructure.Properties.User.Default.PreviousLoginEmail = value;

                SaveUserSettings();
            }
        }

        public static double ThreeDViewerWidth
        {
            get
            {
                return MiviNor.Client.Infrastructure.Properties.User.Default.ThreeDViewerWidth;
            }

            set
            {
                MiviNor.Client.Infrastructure.Properties.User.Default.ThreeDViewerWidth = value;

                SaveUserSettings();
            }
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Never throws: a save failure is logged at Debug level, and a failure of the logger
        /// itself is ignored as well.
        /// </summary>
        private static void SaveUserSettings()
        {
            try
            {
                MiviNor.Client.Infrastructure.Properties.User.Default.Save();
            }
            catch (Exception ex)
            {
                try
                {
                    Logger.Current.Log(LogMessageType.Debug, 3, null, null, null, null, null, null, ex);
                }
                catch (Exception)
                {
                    // ignore all exceptions from logger, do nothing here
                }
            }
        }

        #endregion Private Methods
    }
}
