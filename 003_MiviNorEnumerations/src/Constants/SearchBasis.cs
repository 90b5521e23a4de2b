namespace MiviNor.Enumerations.Constants
{
    /// <summary>
    /// Zero is Undefined. AllTools covers both ActiveTools and InactiveTools by name only; the
    /// values are not bit flags.
    /// </summary>
    public enum SearchBasis
    {
        Undefined   = 0,
        AllObjects  = 1,
        AllTools    = 2,
        ActiveTools = 3,
        InactiveTools=4,
    }
}
