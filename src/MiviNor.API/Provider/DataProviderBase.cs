/*
 * Base for data providers, holding their shared tool selection client and application settings,
 * plus a brand-list comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Enumerations.Enum;

namespace MiviNor.API.Provider
{
  public abstract class DataProviderBase
  {
    protected readonly IToolSelectionClient ToolSelectionClient;

    protected IApplicationSettings AppSettings;

    /// <summary>
    /// Chains to the settings-only constructor; only this overload sets the tool client, else it
    /// stays null.
    /// </summary>
    protected DataProviderBase(IToolSelectionClient toolSelectionClient, IApplicationSettings applicationSettings) : this(applicationSettings)
    {
      ToolSelectionClient = toolSelectionClient;
      AppSettings = applicationSettings;
    }

    protected DataProviderBase(IApplicationSettings applicationSettings)
    {
      AppSettings = applicationSettings;
    }

    public void ChangeBrands(IList<Brand> brands)
    {
    }

    /// <summary>
    /// Order-insensitive: equal counts and each right item found in left, so {A,B} and {A,A} match.
    /// </summary>
    private static bool AreSame(IList<Brand> left, IList<Brand> right)
    {
      if (left.Count != right.Count)
      {
        return false;
      }

      return right.All(left.Contains);
    }
  }
}
