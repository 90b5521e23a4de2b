namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// Zero marks a message with no severity set.
	/// </summary>
	public enum LogMessageType
	{
        Undefined = 0,
        Info = 1,
        Warning = 2,
        Error = 3,
    }
}
