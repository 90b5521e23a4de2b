/*
 * Carries one selectable enumeration value for an export job option: the value, its display name
 * and whether it is selected. All three are fixed at construction because the setters are private.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Enumerations.Shop;

namespace MiviNor.DataContracts.ExportJob
{
	[DataContract (Namespace = "MiviNor.DataContracts.ExportJob")]
	public class EnumValueOption : IEnumValueOption
	{
		public EnumValueOption(ExportJobOptionEnumValueDefinition enumValue, string name, bool isSelected)
		{
			Value = enumValue;
			Name = name;
			IsSelected = isSelected;
		}

		[DataMember]
		public ExportJobOptionEnumValueDefinition Value { get; private set; }

		[DataMember]
		public string Name { get; private set; }

		[DataMember]
		public bool IsSelected { get; private set; }

		/// <summary>
		/// Builds a new instance from the same three values, so changes to the copy cannot reach
		/// the original.
		/// </summary>
		public object Clone()
		{
			return new EnumValueOption(Value, Name, IsSelected);
		}
	}
}
