using System;
using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.ExportJob;

namespace MiviNor.DataContracts.ExportJob
{
  [DataContract(Namespace = "MiviNor.DataContracts.ExportJob")]
  public class FileTypeOption : IFileTypeOption, ICloneable
  {
    #region Public Properties

    /// <summary>
    /// A plain int code rather than an enum, which keeps the contract free of the enum type.
    /// </summary>
    [DataMember]
    public int FileType { get; private set; }

    [DataMember]
    public string Name { get; private set; }

    [DataMember]
    public bool IsSelected { get; private set; }

    #endregion Public Properties

    #region Constructors

    public FileTypeOption(int fileType, string name, bool isSelected)
    {
      IsSelected = isSelected;
      Name = name;
      FileType = fileType;
    }

    #endregion Constructors

    /// <summary>
    /// Every member is immutable, so a new instance with the same values is a full copy.
    /// </summary>
    public object Clone()
    {
      return new FileTypeOption(FileType, Name, IsSelected);
    }
  }
}
