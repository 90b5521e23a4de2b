/*
 * Lists log message kinds; ERROR aliases Error at 3, while USER_INPUT_ERROR (4) and UserError (7)
 * are distinct, as are Exception and ExceptionError.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum LogMessageType
	{
        Undefined = 0,
        Info = 1,
        Warning = 2,
        Error = 3,
        USER_INPUT_ERROR = 4,
        ERROR = Error,
        FatalError = 5,
        Debug = 6,
        UserError = 7,
        Exception = 8,
        ErrorMustInvestigate = 9,
        TraceMessage = 10,
        ExceptionError = 11,
    }
}
