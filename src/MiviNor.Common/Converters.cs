/*
 * Static conversion helpers that map between the program's enumerations and the strings stored or
 * exchanged for them. The brand-to-publisher table is the shared source for the publisher lookups,
 * and the reverse publisher-to-brands map is built from it on first use and then cached. Most
 * lookups index a dictionary directly, so a key missing from a table throws KeyNotFoundException;
 * the trigram lookup returns an empty string instead. The remaining methods are pure conversions
 * with no shared state: unit system strings, search basis flags, range tests, CSV id lists and
 * operator names.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using MiviNor.Common.Core;

#endregion

namespace MiviNor.Common
{
  public static class Converters
  {
    /// <summary>
    /// Several brands map to the same publisher (Ixrivik, Dalnovel and Quavarix all give KMT), so
    /// the map is many-to-one and a reverse lookup has to group brands.
    /// </summary>
    private static Dictionary<Brand, PublisherId> __brandToPublisherId = new Dictionary<Brand, PublisherId>
    {
      { Brand.Unknown, PublisherId.None },
      { Brand.MiviNor, PublisherId.MiviNor },
      { Brand.ELRENOR, PublisherId.ELRENOR },
      { Brand.Ixrivik, PublisherId.KMT },
      { Brand.Dalnovel, PublisherId.KMT },
      { Brand.Quavarix, PublisherId.KMT },
      { Brand.TALRODEX, PublisherId.ISC },
      { Brand.Eldatix, PublisherId.SVK },
      { Brand.Digitized, PublisherId.DIG },
      { Brand.Other, PublisherId.OTH },
      { Brand.Outstanding, PublisherId.OUT },
      { Brand.Valtatia, PublisherId.PHN },
      { Brand.Torlalor, PublisherId.CMD },
      { Brand.Refurb, PublisherId.RAP },
      { Brand.Valriza,      PublisherId.FIF },
      { Brand.Vallalin,       PublisherId.WAL },
      { Brand.EWS,          PublisherId.EWS },
      { Brand.Landafen,      PublisherId.DST },
      { Brand.Valtero,     PublisherId.SCO },
      { Brand.KSR,          PublisherId.KSR },
      { Brand.Telrelix,       PublisherId.ING },
      { Brand.ZALVERO,          PublisherId.ZALVERO },
      { Brand.Zalvivia,       PublisherId.ALVIRIA },
      { Brand.Named,        PublisherId.NAT },
    };

    /// <summary>
    /// Only some publishers have a trigram, and it is not always the enum name: OUT yields "MIT".
    /// </summary>
    private static Dictionary<PublisherId, string> __publisherToTrigram = new Dictionary<PublisherId, string>
    {
      { PublisherId.KMT, "KMT" },
      { PublisherId.ISC, "ISC" },
      { PublisherId.OUT, "MIT" },
      { PublisherId.SVK, "SVK" },
      { PublisherId.PHN, "PHN" },
      { PublisherId.CMD, "CMD" },
      { PublisherId.RAP, "RAP" },
      { PublisherId.FIF, "FIF" },
      { PublisherId.WAL, "WAL" },
      { PublisherId.EWS, "EWS" },
      { PublisherId.DST, "DST" },
      { PublisherId.SCO, "SCO" },
      { PublisherId.KSR, "KSR" },
      { PublisherId.ING, "ING" },
      { PublisherId.ZALVERO, "ZALVERO" },
      { PublisherId.ALVIRIA, "ALVIRIA"},
      { PublisherId.NAT, "NAT"},
    };

    /// <summary>
    /// Many server types share one mode; a server type with no entry here makes
    /// GetWebServerModeForServerType throw.
    /// </summary>
    public static Dictionary<ServerType, WebServerMode> __serverTypeToWebServerModeMap = new Dictionary<ServerType, WebServerMode>
    {
      { ServerType.Commercial, WebServerMode.Live },
      { ServerType.Staging, WebServerMode.Live },
      { ServerType.PairDebug, WebServerMode.Live },
      { ServerType.Development, WebServerMode.Live },
      { ServerType.Travel, WebServerMode.Live },
      { ServerType.Test, WebServerMode.Test },
      { ServerType.DevelopmentTest, WebServerMode.Test },
      { ServerType.PairTest, WebServerMode.Test },
      { ServerType.TestTest, WebServerMode.Test },
      { ServerType.DEMOModeOn, WebServerMode.DemoOn },
      { ServerType.DECO, WebServerMode.DecoOn },
      { ServerType.AutoImport, WebServerMode.NotApplicable },
      { ServerType.Unknown, WebServerMode.Unknown },
      { ServerType.DebugCommercial, WebServerMode.Unknown },
      { ServerType.LocalDebug, WebServerMode.Unknown },

    };

    /// <summary>
    /// Each application type pairs with exactly one process type and the reverse, so this table is
    /// looked up in both directions by the last two methods.
    /// </summary>
    public static TwoWayMap<ApplicationType, ProcessInstanceType> __appTypeToProcessType = new TwoWayMap<ApplicationType, ProcessInstanceType>
    {
        { ApplicationType.Unknown,  ProcessInstanceType.Unknown},
        { ApplicationType.QueryServer,  ProcessInstanceType.QueryServer },
        { ApplicationType.ClientApp,    ProcessInstanceType.ClientApp },
        { ApplicationType.QueueServer,    ProcessInstanceType.QueueServer },
        { ApplicationType.PairImport,   ProcessInstanceType.PairImport },
        { ApplicationType.SysavelImport,  ProcessInstanceType.SysavelImport },
        { ApplicationType.Housekeeper,  ProcessInstanceType.Housekeeper },
    };

    public static PublisherId GetPublisherOfBrand(Brand brand)
    {
      // Indexes directly, so a brand missing from the table throws KeyNotFoundException.
      return __brandToPublisherId[brand];
    }

    public static string GetTrigramOfPublisher(PublisherId publisherId)
    {
      // A publisher with no entry, such as None or DIG, gets an empty string rather than an
      // exception.
      if (!__publisherToTrigram.TryGetValue(publisherId, out var result))
      {
        result = string.Empty;
      }

      return result;
    }

    public static List<PublisherId> ListPublisherIdsOfBrands(List<Brand> brandList)
    {
      // SortedSet removes duplicates and orders by the enum's value, so [Ixrivik, Dalnovel,
      // TALRODEX] gives the two publishers KMT and ISC once each.
      var publisherSet = new SortedSet<PublisherId>();
      brandList.ForEach(b => publisherSet.Add(__brandToPublisherId[b]));
      return publisherSet.ToList();
    }

    public static List<Brand> ListBrandsOfPublisher(PublisherId publisher)
    {
      // The lock makes concurrent first callers build the reverse map once; the later read happens
      // outside the lock, after the field is set.
      lock (__brandToPublisherId)
      {
        if (__publisherToBrandId == null)
        {
          // Build Map.
          __publisherToBrandId =
              __brandToPublisherId.GroupBy(btp => btp.Value, btp => btp.Key).ToDictionary(g => g.Key, g => g.ToList());
        }
      }

      // The returned list is the cached instance shared by every caller; a publisher no brand maps
      // to (for example FIF being absent would) throws KeyNotFoundException.
      return __publisherToBrandId[publisher];
    }

    public static HashSet<Brand> ListSupportedBrands(List<PublisherId> publishers)
    {
      // The join keeps each brand whose publisher appears in the list, so [KMT] gives {Ixrivik,
      // Dalnovel, Quavarix}; repeated publishers collapse in the HashSet.
      return (from kvp in __brandToPublisherId
              join p in publishers on kvp.Value equals p
              select kvp.Key).ToHashSet();
    }

    /// <summary>
    /// Null until the first call to ListBrandsOfPublisher builds it.
    /// </summary>
    private static Dictionary<PublisherId, List<Brand>> __publisherToBrandId = null;

    public static PrivilegeId PrivilegeOf(ClientAppPrivateLabel capl)
    {
      // The privilege is found by name: the label's enum name is prefixed with "Capl" and
      // converted to PrivilegeId.
      return ("Capl" + capl).ToEnum<PrivilegeId>();
    }

    public static Units ConvertUnitsSystemStringToUnitsEnum(string unitsSystem)
    {
      if (unitsSystem.IsNullOrEmptyOrWhiteSpace())
      {
        return Units.Undefined;
      }

      // Only the first character after trimming and uppercasing counts, so "metric" and "M" give
      // Metric, "Inch" gives Inch, and both "E" and "F" give Both.
      switch (unitsSystem.Trim().ToUpper()[0])
      {
        case 'I':
          return Units.Inch;
        case 'M':
          return Units.Metric;
        case 'E':
        case 'F':
          return Units.Both;
        default:
          throw new ArgumentOutOfRangeException(nameof(unitsSystem), "Value is: " + unitsSystem);
      }
    }

    public static string ConvertUnitsEnumToUnitsSystemString(Units units)
    {
      // Writes the same letters the parser reads, so Metric, Inch and Both round-trip; Undefined
      // is written as null.
      switch (units)
      {
        case Units.Metric:
          return "M";
        case Units.Inch:
          return "I";
        case Units.Both:
          return "E";
        case Units.Undefined:
          return null;
        default:
          throw new ArgumentOutOfRangeException(ArgumentNames.Units, "Value is: " + units);
      }
    }

    public static bool? ConvertSearchBasisToActiveInactiveOpt(SearchBasis searchBasis)
    {
      // Null means the search does not filter on active state; Certified is treated like
      // ActiveOrPendingInactive.
      switch (searchBasis) 
      {
        case SearchBasis.ActiveOrPendingInactive:
        case SearchBasis.Certified:
          return default(bool?);
        case SearchBasis.ActiveOnly:
          return true;
        case SearchBasis.InactiveOnly:
          return false;
        case SearchBasis.Unknown:
        default:
          throw new ArgumentOutOfRangeException(ArgumentNames.SearchBasis, searchBasis.ToString(), "Unexpected value.");
      }
    }

    public static bool WithinRange
    (
      decimal? lowInDb, 
      decimal? highInDb, 
      RangeInclusive rangeInc,
      decimal? lowReq,
      decimal? highReq
    )
    {
      var result = false;
      var isLowReq = lowReq != null;
      var isHighReq = highReq != null;

      // Each case starts from true and clears it when a bound present on both sides fails its
      // test; a null on either side skips that bound. With LowInc, lowInDb 5 and lowReq 5 fail (5
      // >= 5), while highInDb 10 and highReq 10 pass (10 < 10 is false).
      switch (rangeInc)
      {
        case RangeInclusive.Both:
          result = true;
          if ((lowInDb != null && isLowReq) && lowInDb.Value >= lowReq.Value) result = false;
          if ((highInDb != null && isHighReq) && highInDb.Value <= highReq.Value) result = false;
          break;
        case RangeInclusive.LowInc:
          result = true;
          if ((lowInDb != null && isLowReq) && lowInDb.Value >= lowReq.Value) result = false;
          if ((highInDb != null && isHighReq) && highInDb.Value < highReq.Value) result = false;
          break;
        case RangeInclusive.HighInc:
          result = true;
          if ((lowInDb != null && isLowReq) && lowInDb.Value > lowReq.Value) result = false;
          if ((highInDb != null && isHighReq) && highInDb.Value <= highReq.Value) result = false;
          break;
        case RangeInclusive.Neither:
          result = true;
          if ((lowInDb != null && isLowReq) && lowInDb.Value > lowReq.Value) result = false;
          if ((highInDb != null && isHighReq) && highInDb.Value < highReq.Value) result = false;
          break;
        default:
          throw new ArgumentOutOfRangeException(nameof(rangeInc), "Value is: " + rangeInc);
      }

      return result;
    }

    public static bool IsCompatibleUnitsSystem(Units inputUnits, Units desiredUnits)
    {
      // Both or Undefined on either side acts as a wildcard, so Inch against Both is compatible
      // but Inch against Metric is not.
      return (inputUnits == desiredUnits ||
             inputUnits == Units.Both || inputUnits == Units.Undefined ||
             desiredUnits == Units.Both || desiredUnits == Units.Undefined);
    }

    public static List<int> CsvToInt32List(string idsCsv)
    {
      // The value goes through UnSingleQuote before the empty test, so an empty result gives an
      // empty list and each comma-separated piece is parsed with the invariant culture.
      idsCsv = CommonParseUtil.UnSingleQuote(idsCsv);

      return (!string.IsNullOrEmpty(idsCsv))
          ? (idsCsv.Split(',').Select(s => s.ParseInvariantInt32()).ToList())
          : new List<int>();
    }

    public static List<long> CsvToInt64List(string idsCsv)
    {
      idsCsv = CommonParseUtil.UnSingleQuote(idsCsv);

      return (!string.IsNullOrEmpty(idsCsv))
          ? (idsCsv.Split(',').Select(s => s.ParseInvariantInt64()).ToList())
          : new List<long>();
    }

    public static bool IsMultiValuedOperator(string operatorName)
    {
      // "Between" is matched as a literal while In and NotIn are matched by their enum names, all
      // ignoring case.
      return 
       operatorName.EqualsIgnoreCaseOpt("Between") ||
       operatorName.EqualsIgnoreCaseOpt(FilterSelectType.In.ToString()) ||
       operatorName.EqualsIgnoreCaseOpt(FilterSelectType.NotIn.ToString());
    }

    public static PublisherId GetPublisherOfDatabase(DatabaseId databaseId)
    {
      // The digitization databases are settled here, before name matching.
      if (databaseId == DatabaseId.Digitization_IncomingData || databaseId == DatabaseId.Digitization_MasterData)
      {
        return PublisherId.DIG;
      }

      var dbName = databaseId.ToString();
      // Publishers are matched by whether their enum name prefixes the database name ignoring
      // case; exactly one match is required, and zero or several throw.
      List<PublisherId> pubIds = ((PublisherId[])Enum.GetValues(typeof(PublisherId))).Where(p => dbName.StartsWithIgnoreCaseOpt(p.ToString())).ToList();

      if (pubIds.Count != 1)
      {
        throw new ArgumentOutOfRangeException(nameof(databaseId),
            $"Could not determine publisher for databaseId value '{databaseId}' (Matches = {pubIds.Count}");
      }

      return pubIds.Single();
    }

    public static WebServerMode GetWebServerModeForServerType(ServerType serverType)
    {
      return __serverTypeToWebServerModeMap[serverType];
    }

    //
    // ProcessInstanceType conversion.
    // 
    public static ProcessInstanceType GetProcessInstanceTypeForApplicationType(ApplicationType appType)
    {
      // Forward lookup in the two-way table; GetApplicationTypeForProcessInstanceType below uses
      // its reverse side.
      return __appTypeToProcessType.GetValue(appType);
    }

    public static ApplicationType GetApplicationTypeForProcessInstanceType(ProcessInstanceType processInstanceType)
    {
      return __appTypeToProcessType.GetKey(processInstanceType);
    }
  }
}
