using System;
using MiviNor.Enumerations.Config;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Ordered by DatabaseId, then PreferenceLevel; the SortedSet and range lookup below depend on
  /// this ordering.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace)]
  public class WebApplicationDatabaseConfigurationAssignment : IComparable<WebApplicationDatabaseConfigurationAssignment>
  {
    [DataMember]
    public DatabaseId DatabaseId { get; set; }

    [DataMember]
    public string DatabaseOverrideName { get; set; }

    [DataMember]
    public DatabaseType DatabaseType { get; set; }

    [DataMember]
    public PublisherId PublisherId { get; set; }

    [DataMember]
    public bool RequiresVersionSuffix { get; set; }

    [DataMember]
    public bool IsStaging { get; set; }
    
    /// <summary>
    /// A lower value sorts first, so it is tried first in GetOrderedAssignments.
    /// </summary>
    [DataMember]
    public short PreferenceLevel { get; set; }
    
    [DataMember]
    public bool CanUseOtherPreferenceLevels { get; set; }

    [DataMember]
    public string MachineName { get; set; }

    [DataMember]
    public string InstanceName { get; set; }

    [DataMember]
    public int? Port { get; set; }

    [DataMember]
    public DateTime? LastModifiedPst { get; set; }

    [DataMember]
    public DateTime? LastPulledPst { get; set; }

    /// <summary>
    /// Two assignments with the same DatabaseId and PreferenceLevel compare equal, so a SortedSet
    /// keeps only one of them.
    /// </summary>
    public int CompareTo(WebApplicationDatabaseConfigurationAssignment other)
    {
      int result = DatabaseId.CompareTo(other.DatabaseId);
      if (result == 0) { result = PreferenceLevel.CompareTo(other.PreferenceLevel); }
      return result;
    }
  }

  [DataContract(Namespace = Finals.Namespace)]
  public class WebApplicationDatabaseConfiguration
  {
    [DataMember]
    public string WebApplicationConfigurationKey;

    [DataMember]
    public SortedSet<WebApplicationDatabaseConfigurationAssignment> DatabaseAssignments { get; set; }

    /// <summary>
    /// Returns one database's assignments in ascending PreferenceLevel order, cut off after the
    /// first assignment that forbids other levels; empty if there are none.
    /// </summary>
    public List<WebApplicationDatabaseConfigurationAssignment> GetOrderedAssignments(DatabaseId databaseId)
    {
      // Range bounds 0..32767 cover every non-negative short; assignments with a negative
      // PreferenceLevel fall outside the view.
      var dbAssignments = DatabaseAssignments
        .GetViewBetween(new WebApplicationDatabaseConfigurationAssignment() { DatabaseId = databaseId, PreferenceLevel = 0 }
          , new WebApplicationDatabaseConfigurationAssignment() { DatabaseId = databaseId, PreferenceLevel = 32767})
        .ToList();

      //if there is a non-preference-able assignment discard any lower priority assignments
      int indexOfNonPreferenceAbleAssignment = dbAssignments.FindIndex(a => !a.CanUseOtherPreferenceLevels);
      // Example: levels 1,2,3 where level 2 disallows others gives index 1, so level 3 is removed
      // and 1,2 remain.
      if (indexOfNonPreferenceAbleAssignment >= 0 && dbAssignments.Count > (indexOfNonPreferenceAbleAssignment + 1))
      {
        dbAssignments.RemoveRange(indexOfNonPreferenceAbleAssignment + 1, dbAssignments.Count - indexOfNonPreferenceAbleAssignment - 1);
      }
      return dbAssignments;
    }
  }
}
