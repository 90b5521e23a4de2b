/*
 * Lists data upload kinds, tool data or feed and speed data, after Undefined.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum DataUploadingType
	{
		Undefined = 0,
		ToolData = 1,
		FeedAndSpeedData = 2,
	}
}
