using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum PreferenceType
	{
		BaseUnit = 1,
		RankingListPriceWeight = 2,
		RankingMRRWeight = 3,
		FilterUnit = 4,
		LastUsedExportJobSettingsId = 5,
		FilterUnitPreference = 6,
		BaseUnitPreference = 7,
		RankingWeightOfMaterialRemovalRate = 8,
		RankingWeightOfListPrice = 9,
		PreferredExportJobSettingsId = 10,
	}
}
