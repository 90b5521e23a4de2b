/*
 * Tool assembly kinds as an enum whose implicit values count from zero in declaration order, so
 * adding a member anywhere but the end renumbers every member after it.
 */
namespace MiviNor.DataContractsInterface.RuleEngine
{
    /// <summary>
    /// Type of tool assembly produced by rule engine
    /// </summary>
    public enum ToolAssemblyType
    {
        /// <summary>
        /// Value 0, and therefore the default for any unset field of this type.
        /// </summary>
        Undefined,
        AllTypes,
        SolidEndMill,
        IndexableMill,
        IndexableMillKcms,
        SolidDrill,
        ModularDrill,
        TurningTurnInsert,
        TurningThreadInsert,
        TurningGnCInsert,
        TurningInsertByItself,
        IndexableDrill,
        IndexableDrillHts,
        Tap,
        SolidThreadMilling,
        Reamer,
        RotatingBoring,
        RotatingBoringRomicron,
        IndexableThreadMilling,
        IndexableMillKscm,
        IndexableMillSlotCutter,
    }
}
