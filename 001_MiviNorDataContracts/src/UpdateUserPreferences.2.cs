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
  [DataContract(Namespace = Finals.Namespace), KnownType(typeof(QueryContextFields))]
  public class UpdateUserPreferences : IUpdateUserPreferences
  {
    #region Properties
    [DataMember]
    public IQueryContextFields QueryContext { get; private set; }

    /// <summary>
    /// Serialized with short keys rather than enum keys; the public property converts in both
    /// directions.
    /// </summary>
    [DataMember]
    private Dictionary<short, string> _preferences;

    /// <summary>
    /// dictionary key is PreferenceType.
    /// </summary>
    public Dictionary<PreferenceType, string> Preferences 
    { 
      // Builds a new dictionary on every read, so edits to the returned map are lost; null stays
      // null.
      get { return _preferences?.ToDictionary(kv => (PreferenceType)kv.Key, kv => kv.Value); }
      // Every PreferenceType value must fit in a short, or the cast truncates it.
      private set { _preferences = value?.ToDictionary(kv => (short)kv.Key, kv => kv.Value); }
    }
    #endregion Properties

    #region Constructors
    public UpdateUserPreferences(IQueryContextFields queryContext
      , Dictionary<PreferenceType, string> preferences)
    {
      QueryContext = queryContext;
      Preferences = preferences;
    }
    #endregion Constructors
  }
}
