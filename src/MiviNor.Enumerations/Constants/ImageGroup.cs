/*
 * Lists image groups; ToolSelector is zero, so an unset group reads as ToolSelector, not Unknown.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum ImageGroup
	{
		ToolSelector = 0,
		ToolAdvisor = 1,
		Sequence = 2,
		ExportPartners = 3,
		AdvisorFile = 4,
		DefaultGroup = 5,
		WizardSequence = 6,
		ExportPartner = 7,
		Small = 8,
		Unknown = 9,
		Toolpath = 10,
		Machining = 11,
		All = 12,
	}
}
