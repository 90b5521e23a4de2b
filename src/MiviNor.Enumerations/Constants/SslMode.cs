/*
 * Names SSL modes, with Undefined as value 0 and Both as 3.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum SslMode
    {
        Undefined      = 0,
        OnlySSL = 1,
        OnlyNonSSL = 2,
        Both = 3,
    }
}
