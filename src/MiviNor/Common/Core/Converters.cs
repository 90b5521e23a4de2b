/*
 * Static conversions between the program's enumerations and codes: brands to publishers and back,
 * database IDs to publishers, unit-system letters to Units, node image kinds to image categories,
 * and search bases to a nullable active flag. Brand lookups read the shared
 * BrandToPublisherImport.BrandToPublisherId map. The reverse map is built from it once, on first
 * use, and then cached in a static field. The other helpers test export options for requested
 * models, strip a format suffix from object IDs, round to significant digits and hash strings with
 * MD5.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MiviNor.Common;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.Export;

namespace MiviNor.Common.Core
{
	// Updated for L3A 9/27/2016
	public class Converters
	{
		#region Brand

		/// <summary>
		/// Reverse of BrandToPublisherId, grouping brands by publisher. It is filled by
		/// ListBrandsOfPublisher on its first call and is never rebuilt after that.
		/// </summary>
		static Dictionary<PublisherId, List<Brand>> __publisherToBrandId;

		public static PublisherId GetPublisherOfBrand(Brand brand)
		{
			// A brand that is absent from the map yields PublisherId.Undefined instead of failing.
			return BrandToPublisherImport.BrandToPublisherId.GetValueOrDefault(brand, PublisherId.Undefined);
		}

		#endregion Brand

		#region SourceObjectId

		public static long GetSourceObjectId(long zaltelioObjectId)
		{
			// The object ID for ZalteLio includes the format ID in the last 3 digits. 
			// To get the "true" object ID convert.  
			return (long)(Math.Truncate(zaltelioObjectId / 1000.0));
		}

		#endregion SourceObjectId

		#region PublisherId

		public static List<PublisherId> ListPublisherIdsOfBrands(List<Brand> brandList)
		{
			// I believe we need this and b/c of "equal" issue we will use a SortedSet which is ~= to C# Set
			SortedSet<PublisherId> publisherSet = new SortedSet<PublisherId>();
			// The SortedSet drops duplicate publishers and orders the rest by enum value, so two
			// brands of one publisher give a single entry.
			brandList.ForEach(b => { publisherSet.Add(BrandToPublisherImport.BrandToPublisherId[b]); });

			return publisherSet.ToList();
		}

		public static List<Brand> ListBrandsOfPublisher(PublisherId publisher)
		{
			// The lock on the shared map keeps two first callers from building the reverse map at
			// the same time.
			lock (BrandToPublisherImport.BrandToPublisherId)
			{
				if (__publisherToBrandId == null)
					__publisherToBrandId = BrandToPublisherImport.BrandToPublisherId
						.GroupBy(btp => btp.Value, btp => btp.Key)
						.ToDictionary(g => g.Key, g => g.ToList());
			}

			// A publisher that has no brands is not a key in the grouped dictionary, so this
			// lookup throws KeyNotFoundException.
			return __publisherToBrandId[publisher];
		}

		#endregion PublisherId

		#region IncludeRenderedModelCalcs

		public static bool IsLwmModelRequested(IExportOptions exportOptions)
		{
			// Passes the three anti-collision export settings to the overload below.
			return IsLwmModelRequested(exportOptions.AntiCollisionProfile2D, exportOptions.AntiCollisionModel3D, exportOptions.AntiCollisionModelIndividual3D);
		}

		public static bool IsLwmModelRequested(bool antiCollisionProfile2D, FileType? antiCollisionModel3D, FileType? antiCollisionModelIndividual3D)
		{
			// True if the 2D profile flag is set, or if either 3D file type is given and is not
			// undefined; for example, false, null and FileType.undefined together give false.
			return antiCollisionProfile2D || (antiCollisionModel3D != null && antiCollisionModel3D != FileType.undefined)
				|| (antiCollisionModelIndividual3D != null && antiCollisionModelIndividual3D != FileType.undefined);
		}

		public static bool IsGtmModelRequested(IExportOptions exportOptions)
		{
			// Passes the three rendered-model export settings to the overload below.
			return IsGtmModelRequested(exportOptions.RenderedModelImage3D, exportOptions.RenderedModel3D, exportOptions.RenderedModelIndividual3D);
		}

		public static bool IsGtmModelRequested(bool renderedModelImage3D, FileType? renderedModel3D, FileType? renderedModelIndividual3D)
		{
			// Follows the same rule as IsLwmModelRequested, applied to the rendered-model
			// settings.
			return renderedModelImage3D || (renderedModel3D != null && renderedModel3D != FileType.undefined)
				|| (renderedModelIndividual3D != null && renderedModelIndividual3D != FileType.undefined);
		}

		#endregion IncludeRenderedModelCalcs

		#region Database -> Publisher

		// Updated for L3A 9/27/2016
		public static PublisherId GetPublisherOfDatabase(DatabaseId databaseId)
		{
			#region Ten IDs

			// The explicit cases cover databases whose names do not start with their publisher's
			// name; both CommonModel databases map to the single CommonModel publisher.
			switch (databaseId)
			{
				case DatabaseId.Undefined:
					return PublisherId.Undefined;

				case DatabaseId.CommonModel:
				case DatabaseId.CommonModelWA:
					return PublisherId.CommonModel;

				case DatabaseId.BigKaiser:
					return PublisherId.BigKaiser;

				default:

					// Any other database maps to the one publisher whose name starts the database
					// name, ignoring case. Undefined, ZalteLio, GAP and CommonModel never match this
					// way.
					string dbName = databaseId.ToString();
					List<PublisherId> someList = Enum.GetValues(typeof(PublisherId)).OfType<PublisherId>()
						.Where(p => p != PublisherId.Undefined && p != PublisherId.ZalteLio && p != PublisherId.GAP && p != PublisherId.CommonModel
							&& dbName.StartsWithIgnoreCaseOpt(p.ToString())).ToList();

					// Zero matches throw, and so do two or more, which happens when two publisher
					// names are both prefixes of the database name.
					if (someList.Count != 1)
						throw new ArgumentOutOfRangeException("databaseId", string.Format("Could not determine publisher for databaseId value '{0}' (Matches = {1}",
							databaseId, someList.Count));

					return someList.Single();
			}

			#endregion Ten IDs
		}

		#endregion Database -> Publisher

		#region UnitsSystem / Units

		public static Units ConvertUnitsSystemStringToUnitsEnum(string unitsSystem)
		{
			// Null, empty and all-blank input give Units.Undefined, before any character is read.
			if (unitsSystem.IsNullOrEmptyOrWhiteSpace())
				return Units.Undefined;

			// Take only the first non-blank character.  Make it upper case.
			char c = unitsSystem.Trim().ToUpper()[0];

			// For example, " metric" is trimmed and upper-cased, its first character 'M' is taken,
			// and Metric is returned; 'E' and 'F' both mean Either.
			switch (c)
			{
				case 'I':
					return Units.English;

				case 'M':
					return Units.Metric;

				case 'E':
				case 'F':
					return Units.Either;

				case 'G':  // Apparently there are mixed units sometimes.
				case 'H':  // Same - it's when there are both length and geometric dims, each with a separate units
				default:
					// Every other first letter throws, including G and H.
					throw new ArgumentOutOfRangeException("unitsSystem", "Value is: " + unitsSystem);
			}
		}

		/// <summary>
		/// Reverses the letter parsing for I, M and E. Either round-trips through "E", but an input
		/// of "F" comes back as "E".
		/// </summary>
		public static string ConvertUnitsEnumToUnitsSystemString(Units units)
		{
			switch (units)
			{
				case Units.Metric:
					return "M";

				case Units.English:
					return "I";

				case Units.Either:
					return "E";

				case Units.Undefined:
					// Undefined maps to null rather than to a letter.
					return null;

				default:
					throw new ArgumentOutOfRangeException(ArgumentNames.Units, "Value is: " + units.ToString());
			}
		}

		public static bool IsCompatibleUnitsSystem(Units inputUnits, Units desiredUnits)
		{
			// Undefined or Either on either side is compatible with anything; Metric against
			// English is the only kind of pairing that returns false.
			return inputUnits == desiredUnits || inputUnits == Units.Either || inputUnits == Units.Undefined || desiredUnits == Units.Either || desiredUnits == Units.Undefined;
		}

		#endregion UnitsSystem / Units

		#region Rounding Significant Digits

		public static decimal RoundToSignificantDigits(decimal d, int digits)
		{
			// The decimal is rounded through double, so its precision is limited to what a double
			// holds.
			return (decimal)RoundToSignificantDigits((double)d, digits);
		}

		public static double RoundToSignificantDigits(double d, int digits)
		{
			// Zero returns at once, before any formatting.
			if (d == 0)
				return 0;

			// The "G" format keeps the given number of significant digits and double.Parse reads
			// the text back; for example, 1234.567 with 3 digits formats as "1.23E+03", which
			// parses to 1230.
			return double.Parse(d.ToString("G" + digits.ToString()));
		}

		#endregion

		/// <summary>
		/// Transparent and thumbnail variants fold into their base image type, and several node
		/// kinds share the Gallery and IconImages categories.
		/// </summary>
		public static ImageType ConvertNodeImageTypeToImageType(NodeImageType nodeImageType)
		{
			switch (nodeImageType)
			{
				case NodeImageType.ReferenceImage:
					return ImageType.ReferenceImage;

				case NodeImageType.ComponentImage:
				case NodeImageType.TransparentComponentImage:
				case NodeImageType.ThumbnailComponentImage:
					return ImageType.ComponentImage;

				case NodeImageType.AssemblyImage:
				case NodeImageType.TransparentAssemblyImage:
				case NodeImageType.ThumbnailAssemblyImage:
					return ImageType.AssemblyImage;

				case NodeImageType.RelatedImages:
				case NodeImageType.GraphMap:                  
				case NodeImageType.UploadedZipFiles:          
				case NodeImageType.ChipLoadAdviser:           
				case NodeImageType.MaterialGrainStructures:   
				case NodeImageType.WorkIndustriesAppliedImages:
					return ImageType.Gallery;

				case NodeImageType.MaterialIconSliderImages:
				case NodeImageType.ToolMachineIconSliderImages:
				case NodeImageType.ProcessIconImages:
					return ImageType.IconImages;

				default:
					// Node image kinds not listed above throw.
					throw new ArgumentOutOfRangeException("nodeImageType", nodeImageType, null);
			}
		}

		public static string CreateMd5(string input)
		{
			// Use input string to calculate MD5 hash
			using (MD5 md5 = MD5.Create())
			{
				// ASCII encoding turns every non-ASCII character into '?' before hashing.
				byte[] inputBytes = ASCIIEncoding.ASCII.GetBytes(input);
				byte[] hashBytes = md5.ComputeHash(inputBytes);

				StringBuilder sb = new StringBuilder();
				foreach (byte b in hashBytes)
				{
					// Each of the 16 hash bytes becomes two uppercase hex digits, so the result is
					// 32 characters long.
					sb.Append(b.ToString("X2"));
				}

				return sb.ToString();
			}
		}

		public static bool? ConvertSearchBasisToActiveInactiveOpt(SearchBasis searchBasis)
		{
			// Maps the search basis to a tri-state filter: true for active, false for inactive,
			// and null for both.
			switch (searchBasis)
			{
				case SearchBasis.ActiveOnly:
					return true;

				case SearchBasis.InactiveOnly:
					return false;

				case SearchBasis.ActiveAndInactive:
				case SearchBasis.All:
					return null;   // null means "Either"

				default:
					throw new ArgumentOutOfRangeException(ArgumentNames.SearchBasis, searchBasis.ToString(), "Unexpected value.");
			}
		}
	}
}
