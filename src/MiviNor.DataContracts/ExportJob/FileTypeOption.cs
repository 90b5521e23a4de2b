/*
 * Serializable selectable file-type entry with an integer file type, a display name and a
 * selection flag. Clone builds a new instance from the same three values, and because they are an
 * int, an immutable string and a bool, the copy shares no mutable state.
 */
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.DataContractsInterface;
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.ExportJob
{
    [DataContract(Namespace = "MiviNor.DataContracts.ExportJob")]
    public class FileTypeOption : IFileTypeOption, ICloneable
    {
        public FileTypeOption(int fileType, string name, bool isSelected)
        {
            this.IsSelected = isSelected;
            this.Name = name;
            this.FileType = fileType;
        }

        [DataMember]
        public int FileType { get; private set; }
        [DataMember]
        public string Name { get; private set; }
        [DataMember]
        public bool IsSelected { get; private set; }

        public object Clone()
        {
            return new FileTypeOption(
                    FileType,
                    Name,
                    IsSelected
                );
        }
    }
}
