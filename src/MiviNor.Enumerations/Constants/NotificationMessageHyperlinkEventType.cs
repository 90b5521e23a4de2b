/*
 * Names the places or actions a notification hyperlink can lead to, with explicit values from 0 to
 * 21.
 */
namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// GoToJob is zero, so an unset event opens a job.
	/// </summary>
	public enum NotificationMessageHyperlinkEventType
	{
		GoToJob = 0,
		GoToJobToolList = 1,
		GoToJobWorkholdingList = 2,
		GoToMachine = 3,
		GoToCart = 4,
		GoToUrl = 5,
		GoToMyTools = 6,
        GoToMyWorkholdings = 7,
        GoToMyInventory = 8,
		AddToInventory = 9,
		/// <summary>
		/// Default is 10, not zero, so default(...) of this enum yields GoToJob, not Default.
		/// </summary>
		Default = 10,
		NavigateJobTools = 11,
		NavigateJobWorkholdings = 12,
		NavigateMyTools = 13,
		NavigateMyWorkholdings = 14,
		Custom = 15,
		JobOpenRequest = 16,
		JobOpenTools = 17,
		MachineOpen = 18,
		OrderGoToCart = 19,
		GoToTutorials = 20,
		OpenCustomTool = 21,
    }
}
