using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiviNor.Interface;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Common
{
	public static class DisclaimerHandler
	{
		private const string AgreedToDisclaimer = "AgreedToDisclaimer2.1";
		private const string PreviousAgreedToDisclaimer = "AgreedToDisclaimer"; //so that when user hit agree, we can tell if some of the disclaimer wording is changed

		private static ILocalFilePathHandler LocalFilePathHandler { get { return MiviNor.Common.Core.ApplicationObjectsProvider.Instance.Get<ILocalFilePathHandler>(); } }

		private static string DisclaimerCacheFolder => Path.Combine(LocalFilePathHandler.UserBaseDirectory, "MiviNor", "RentaFen", "DisclaimerAgreement");

		public static void RegisterBrandsAgreement(IEnumerable<Brand> brands)
		{
			if (!Directory.Exists(DisclaimerCacheFolder))
			{
				Directory.CreateDirectory(DisclaimerCacheFolder);
			}

			foreach (var b in brands)
			{
				// File.Create truncates an existing marker, so re-registering a brand is harmless;
				// the handle is disposed at once so the file is not left locked.
				File.Create(CurrentUserAgreementCacheString(b)).Dispose();
			}
		}

		public static void RegisterMiviNorAgreement()
		{
			if (!Directory.Exists(DisclaimerCacheFolder))
			{
				Directory.CreateDirectory(DisclaimerCacheFolder);
			}

			// The existence check keeps an existing marker untouched rather than recreating it.
			if (!File.Exists(CurrentUserAgreementCacheString()))
			{
				File.Create(CurrentUserAgreementCacheString()).Dispose();
			}
		}

		public static bool HasCurrentUserAgreedToMiviNor()
		{
			return File.Exists(CurrentUserAgreementCacheString());
		}

		public static void DeletePreviousUserAgreementConsent(Brand? brand = null)
		{
			try
			{
				// Swallows every failure, so a missing folder or a locked file never blocks the
				// agreement flow.
				File.Delete(PreviousUserAgreementCacheString(brand));
			}
			catch { }
		}

		public static bool HasCurrentUserAgreedToBrand(Brand brand)
		{
			if (brand == Brand.MiviNor)
			{
				// accepting mivinor DR is the same as accepting all partner DR
				return true;
			}
			return File.Exists(CurrentUserAgreementCacheString(brand));
		}

		public static bool HasCurrentUserAgreedToAllBrands(IEnumerable<Brand> brands)
		{
			// hack: If the mivinor agreement does not exist yet, (which means the old files are there without appended brand enumerations) force agreement reachieving by returning false.
			var miviNorAgreed = File.Exists(CurrentUserAgreementCacheString());

			return miviNorAgreed && brands.All(HasCurrentUserAgreedToBrand);
		}

		public static void ResetUserAgreement(Brand brand)
		{
			if (Directory.Exists(DisclaimerCacheFolder))
			{
				// Only the folder is checked; File.Delete on a missing marker inside an existing
				// folder does not throw.
				File.Delete(CurrentUserAgreementCacheString(brand));
			}
		}

		private static string CurrentUserAgreementCacheString(Brand? brand = null)
		{
			// A null brand or MiviNor maps to the plain marker name, while any other brand gets a
			// suffix, e.g. "AgreedToDisclaimer2.1-" followed by the brand value.
			return (brand != null && brand != Brand.MiviNor)
				? Path.Combine(DisclaimerCacheFolder, $"{AgreedToDisclaimer}-{brand.Value}")
				: Path.Combine(DisclaimerCacheFolder, AgreedToDisclaimer);
		}

		private static string PreviousUserAgreementCacheString(Brand? brand = null)
		{
			return (brand != null && brand != Brand.MiviNor)
				? Path.Combine(DisclaimerCacheFolder, $"{PreviousAgreedToDisclaimer}-{brand.Value}")
				: Path.Combine(DisclaimerCacheFolder, PreviousAgreedToDisclaimer);
		}
	}
}
