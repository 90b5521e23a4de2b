/*
 * Describes one export job option as a data contract: its name, id, group, selection flag and
 * optional nested file type and enum value choices. The group enum crosses the wire through a
 * private Int16 field rather than through its own property. Clone copies the nested lists item by
 * item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Enumerations.Shop;

namespace MiviNor.DataContracts.ExportJob
{
	[DataContract (Namespace = "MiviNor.DataContracts.ExportJob")]
	[KnownType(typeof(FileTypeOption))]
	[KnownType(typeof(EnumValueOption))]
	public partial class ExportJobOption : IExportJobOption
	{
		/// <summary>
		/// GroupType has no DataMember, so this field is what gets serialized; the property casts
		/// to and from it.
		/// </summary>
		[DataMember]
		private Int16 _groupType;

		public ExportJobOption(string name, long optionId, ExportJobOptionGroup groupType, bool isSelected, 
			IList<IFileTypeOption> fileTypes = null, IList<IEnumValueOption> enumValues = null)
		{
			Name = name;
			OptionId = optionId;
			GroupType = groupType;
			IsSelected = isSelected;
			FileTypes = fileTypes;
			EnumValues = enumValues;
		}

		[DataMember]
		public string Name { get; private set; }

		[DataMember]
		public long OptionId { get; private set; }

		public ExportJobOptionGroup GroupType
		{
			get { return (ExportJobOptionGroup) _groupType; }
			private set { _groupType = (Int16) value; }
		}

		[DataMember]
		public bool IsSelected { get; set; }

		[DataMember]
		public IList<IFileTypeOption> FileTypes { get; set; }

		[DataMember]
		public IList<IEnumValueOption> EnumValues { get; set; }

		public object Clone()
		{
			// Each nested item is copied through its own Clone and cast back with "as". A null
			// list stays null, and a clone that is not of the expected interface becomes a null
			// entry.
			return new ExportJobOption(Name, OptionId, GroupType, IsSelected,
				FileTypes?.Select(x => x.Clone() as IFileTypeOption).ToList(),
				EnumValues?.Select(x => x.Clone() as IEnumValueOption).ToList());
		}
	}
}
