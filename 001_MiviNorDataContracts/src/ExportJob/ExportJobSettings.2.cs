using MiviNor.DataContractsInterface.ExportJob;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.ExportJob
{
  /// <summary>
  /// The KnownType attributes let Options and their nested file types deserialize through their
  /// interfaces.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.ExportJob")]
  [KnownType(typeof(ExportJobOption))]
  [KnownType(typeof(FileTypeOption))]
  public class ExportJobSettings : IExportJobSettings
  {
    #region Public Properties

    [DataMember]
    public string Name { get; private set; }

    [DataMember]
    public int ImageId { get; private set; }

    [DataMember]
    public string LanguageSpecificName { get; private set; }

    [DataMember]
    public bool IsNew { get; private set; }

    /// <summary>
    /// Unlike most members this one stays settable after construction, together with RecentUtc.
    /// </summary>
    [DataMember]
    public bool IsRecent { get; set; }

    /// <summary>
    /// Null when no recent time is recorded, and it is kept in UTC.
    /// </summary>
    [DataMember]
    public DateTime? RecentUtc { get; set; }

    [DataMember]
    public bool IsComingSoon { get; private set; }

    [DataMember]
    public DateTime? ComingSoonUtc { get; private set; }

    [DataMember]
    public bool IsCustom { get; private set; }

    [DataMember]
    public long UserId { get; private set; }

    [DataMember]
    public long SettingsId { get; private set; }

    /// <summary>
    /// Stored as passed and may be null. Clone each option when an independent copy is needed.
    /// </summary>
    [DataMember]
    public IList<IExportJobOption> Options { get; private set; }

    #endregion

    /// <summary>
    /// The parameter order differs from the property order, so positional callers must follow this
    /// signature.
    /// </summary>
    public ExportJobSettings(string name,
      string languageSpecificName,
      long settingsId,
      long userId,
      IList<IExportJobOption> options,
      bool isRecent,
      DateTime? recentUtc,
      bool isComingSoon,
      DateTime? comingSoonUtc,
      bool isCustom,
      bool isNew,
      int imageId)
    {
      Name = name;
      LanguageSpecificName = languageSpecificName;
      SettingsId = settingsId;
      UserId = userId;
      Options = options;
      IsRecent = isRecent;
      IsComingSoon = isComingSoon;
      IsCustom = isCustom;
      RecentUtc = recentUtc;
      ComingSoonUtc = comingSoonUtc;
      IsNew = isNew;
      ImageId = imageId;
    }
  }
}
