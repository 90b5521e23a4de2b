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
    }
}
