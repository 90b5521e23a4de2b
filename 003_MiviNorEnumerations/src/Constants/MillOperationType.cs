namespace MiviNor.Enumerations.Constants
{
    /// <summary>
    /// Zero means the milling operation is not set.
    /// </summary>
    public enum MillOperationType
    {
        Undefined = 0,
        Slotting = 1,
        SideMilling = 2,
    }
}
