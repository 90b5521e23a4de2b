/*
 * Holds a web application's configuration key and its database assignments in a SortedSet ordered
 * by database id, then preference level. GetOrderedAssignments returns one database's assignments
 * in preference order, cut off after the first one that does not allow falling back to other
 * levels.
 */
using MiviNor.Enumerations.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    // ReSharper disable once InconsistentNaming
    public class WebApplicationDatabaseConfiguration
    {
        [DataMember]
        public string WebApplicationConfigurationKey;

        [DataMember]
        public SortedSet<WebApplicationDatabaseConfigurationAssignment> DatabaseAssignments { get; set; }

        public List<WebApplicationDatabaseConfigurationAssignment> GetOrderedAssignments(DatabaseId databaseId)
        {
            // The bounds of preference 0 and Int16.MaxValue select every assignment for databaseId
            // with a non-negative level; negative levels fall outside the view.
            var list = DatabaseAssignments.GetViewBetween(new WebApplicationDatabaseConfigurationAssignment { DatabaseId = databaseId, PreferenceLevel = 0 }, new WebApplicationDatabaseConfigurationAssignment { DatabaseId = databaseId, PreferenceLevel = Int16.MaxValue }).ToList();
            var firstStopIndex = list.FindIndex(a => !a.CanUseOtherPreferenceLevels);
            // Example: levels 1, 2 and 3, where level 2 disallows other levels, give index 1, so
            // level 3 is removed and 1 and 2 remain. If none disallow, all are kept.
            if (firstStopIndex >= 0 && list.Count > firstStopIndex + 1) list.RemoveRange(firstStopIndex + 1, list.Count - firstStopIndex - 1);
            return list;
        }
    }
}
