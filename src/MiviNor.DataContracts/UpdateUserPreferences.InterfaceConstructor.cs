/*
 * Adds a constructor that takes the query context as an interface, so callers holding only
 * IQueryContextFields can build the request.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// QueryContext is interface-typed, so QueryContextFields is declared known.
  /// </summary>
  [KnownType(typeof(QueryContextFields))]
  public partial class UpdateUserPreferences : IUpdateUserPreferences
  {

    #region Constructors
    public UpdateUserPreferences(IQueryContextFields queryContext
      , Dictionary<PreferenceType, string> preferences)
    {
      QueryContext = queryContext;
      // Assignment goes through the setter, so the caller's dictionary is copied into
      // _preferences, and later edits to it have no effect.
      Preferences = preferences;
    }
    #endregion Constructors
  }
}
