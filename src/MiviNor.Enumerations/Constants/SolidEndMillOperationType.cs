namespace MiviNor.Enumerations.Constants
{
    //Operation type of the solid endmill, either Slotting or Side Milling
    public enum SolidEndMillOperationType
    {
        /// <summary>
        /// Default value 0, so an unset field reads as Undefined.
        /// </summary>
        Undefined,
        Slotting,
        SideMilling
    }
}
