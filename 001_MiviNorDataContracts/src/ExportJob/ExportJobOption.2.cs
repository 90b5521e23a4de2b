using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using MiviNor.Enumerations.Shop;
using MiviNor.DataContractsInterface.ExportJob;
using System;

namespace MiviNor.DataContracts.ExportJob
{
  [DataContract(Namespace = "MiviNor.DataContracts.ExportJob")]
  [KnownType(typeof(FileTypeOption))]
  public class ExportJobOption : IExportJobOption, ICloneable
  {
    #region Public Properties

    [DataMember]
    public string Name { get; private set; }

    [DataMember]
    public long OptionId { get; private set; }

    /// <summary>
    /// The enum is serialized as its short value through this field, not through GroupType.
    /// </summary>
    [DataMember]
    private short _groupType;
    public ExportJobOptionGroup GroupType
    {
      get { return (ExportJobOptionGroup)_groupType; }
      private set { _groupType = (short)value; }
    }

    [DataMember]
    public bool IsSelected { get; set; }

    [DataMember]
    public IList<IFileTypeOption> FileTypes { get; set; }

    #endregion Public Properties

    #region Constructors

    public ExportJobOption(
      string name,
      long optionId,
      ExportJobOptionGroup groupType,
      bool isSelected,
      IList<IFileTypeOption> fileTypes = null)
    {
      Name = name;
      OptionId = optionId;
      GroupType = groupType;
      IsSelected = isSelected;
      FileTypes = fileTypes;
    }

    #endregion Constructors

    /// <summary>
    /// Deep-copies FileTypes. Every element must implement ICloneable or the cast throws, and a
    /// clone that is not an IFileTypeOption becomes null.
    /// </summary>
    public object Clone()
    {
      return new ExportJobOption(
        Name,
        OptionId,
        GroupType,
        IsSelected,
        FileTypes != null ? FileTypes.Select(x => ((ICloneable)x).Clone() as IFileTypeOption).ToList() : null);
    }
  }
}
