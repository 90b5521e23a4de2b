/*
 * Identifies which subview of the edit job screen is shown.
 */
namespace MiviNor.CommonMobile.Presenters.User
{
	public enum EditJobSubviewType
	{
		JobInformation,
		ToolList,
		ExportJobCustom,
		ExportJobPartners,
		Orders,
		Features,
		Machine,
		WorkholdingList
	}
}
