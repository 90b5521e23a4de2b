/*
 * Records disclaimer consent as empty marker files in a per-user folder: one global marker, plus
 * one per brand named from the current marker constant and the brand. Register methods create
 * markers, the Has methods test whether they exist, and ResetUserAgreement and
 * DeletePreviousUserAgreementConsent remove current or older-named markers. Every path is rebuilt
 * on each call from the ILocalFilePathHandler that ApplicationObjectsProvider returns at that
 * moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Common.DrateDex
{
    public static class DisclaimerHandler
    {
        private const string AgreedToDisclaimer = "AgreedToDisclaimer2.1";

        /// <summary>
        /// Older marker names that only DeletePreviousUserAgreementConsent uses; they are never
        /// checked as consent.
        /// </summary>
        private static readonly List<string> __previousAgreedToDisclaimers = new List<string>()
        {
            "AgreedToDisclaimer",
        };

        private static ILocalFilePathHandler LocalFilePathHandler
            => MiviNor.Common.Core.ApplicationObjectsProvider.Instance.Get<ILocalFilePathHandler>();

        private static string DisclaimerCacheFolder
            => Path.Combine(LocalFilePathHandler.UserBaseDirectory,
                //Internal versioning should not factor in to disclaimer folder since disclaimer agreements
                //will remain static regardless of internal versioning changes
                "MiviNor",
                "RentaFen",
                "DisclaimerAgreement");


        public static void RegisterBrandsAgreement(IEnumerable<Brand> brands)
        {
            if (!Directory.Exists(DisclaimerCacheFolder))
            {
                Directory.CreateDirectory(DisclaimerCacheFolder);
            }

            foreach (var brand in brands)
            {
                // File.Create truncates an existing file, so registering a brand twice leaves one
                // empty marker; Dispose releases the handle at once.
                File.Create(CurrentUserAgreementCacheString(brand)).Dispose();
            }
        }


        public static void RegisterMiviNorAgreement()
        {
            if (!Directory.Exists(DisclaimerCacheFolder))
            {
                Directory.CreateDirectory(DisclaimerCacheFolder);
            }

            if (!File.Exists(CurrentUserAgreementCacheString()))
            {
                File.Create(CurrentUserAgreementCacheString()).Dispose();
            }
        }

        public static bool HasCurrentUserAgreedToMiviNor()
        {
            return File.Exists(CurrentUserAgreementCacheString());
        }

        /// <summary>
        /// With a null or NONE brand it removes the global marker under each old name, otherwise
        /// that brand's old marker; every failure, such as a missing folder, is swallowed.
        /// </summary>
        public static void DeletePreviousUserAgreementConsent(Brand? brand = null)
        {
            try
            {
                Parallel.ForEach(__previousAgreedToDisclaimers, str =>
                {
                    try
                    {
                        File.Delete(PreviousUserAgreementCacheString(str, brand));
                    }
                    catch (Exception)
                    {
                        // Do Nothing
                    }
                });
            }
            catch (Exception)
            {
                // Do Nothing
            }
        }

        public static bool HasCurrentUserAgreedToBrand(Brand brand)
        {
            // NONE never gets a marker of its own, so it always counts as agreed.
            if (brand == Brand.NONE)
                return true;

            return File.Exists(CurrentUserAgreementCacheString(brand));
        }


        public static bool HasCurrentUserAgreedToAllBrands(IEnumerable<Brand> brands)
        {
            // The global marker is required too; with an empty brand list only the global marker
            // is checked.
            return File.Exists(CurrentUserAgreementCacheString()) && brands.All(HasCurrentUserAgreedToBrand);
        }


        public static void ResetUserAgreement(Brand brand)
        {
            // File.Delete ignores a missing file but throws if the folder is missing, so this
            // check avoids that exception.
            if (Directory.Exists(DisclaimerCacheFolder))
            {
                File.Delete(CurrentUserAgreementCacheString(brand));
            }
        }

        private static string CurrentUserAgreementCacheString(Brand? brand = null)
        {
            // Null and NONE both map to the global marker; any other brand gives a file named
            // constant-brand, with string.Format writing the enum name.
            return brand != null && brand != Brand.NONE
                ? Path.Combine(DisclaimerCacheFolder, string.Format("{0}-{1}", AgreedToDisclaimer, brand))
                : Path.Combine(DisclaimerCacheFolder, AgreedToDisclaimer);
        }

        private static string PreviousUserAgreementCacheString(string previousAgreedToDisclaimer, Brand? brand = null)
        {
            return brand != null && brand != Brand.NONE
                ? Path.Combine(DisclaimerCacheFolder, string.Format("{0}-{1}", previousAgreedToDisclaimer, brand))
                : Path.Combine(DisclaimerCacheFolder, previousAgreedToDisclaimer);
        }
    }
}
