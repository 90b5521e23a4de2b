/*
 * Names kinds of request result message; Success (1) and Successful (6) are distinct values.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum RequestResultMessageType
    {
        Undefined = 0,
        Success = 1,
        Failed = 2,
        Error = 3,
        OK = 4,
        Info = 5,
        Successful = 6,
    }
}
