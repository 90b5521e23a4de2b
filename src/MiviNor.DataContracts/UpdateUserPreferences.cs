/*
 * Request to update a user's preferences under a query context. Preferences are keyed by
 * PreferenceType in code but serialized as a short-keyed dictionary.
 */
using MiviNor.Enumerations.User;
using MiviNor.DataContractsInterface;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public partial class UpdateUserPreferences
    {
        [DataMember] public IQueryContextFields QueryContext { get; private set; }

        [DataMember] private Dictionary<short, string> _preferences;
        public Dictionary<PreferenceType, string> Preferences
        {
            // Each get builds a new dictionary, so edits to the returned one are lost. The setter
            // likewise copies into the short-keyed field, and null passes through as null.
            get { return _preferences != null ? _preferences.ToDictionary(kv => (PreferenceType)kv.Key, kv => kv.Value) : null; }
            private set { _preferences = value == null ? null : value.ToDictionary(kv => (short)kv.Key, kv => kv.Value); }
        }

        public UpdateUserPreferences(QueryContextFields queryContext, Dictionary<PreferenceType, string> preferences)
        {
            QueryContext = queryContext;
            Preferences = preferences;
        }

    }
}
