/*
 * Bit flags selecting rule types: the four single bits 0x1 to 0x8 pick undefined, test,
 * development and production rule types, and the named modes after them are fixed numbers.
 */
using System;

namespace MiviNor.Enumerations.Constants
{
    [Flags]
    public enum RuleTypeSelectionMode
    {
        SelectUndefinedRuleType     = 0x0001,
        SelectTestRuleType          = 0x0002,
        SelectDevelopmentRuleType   = 0x0004,
        SelectProductionRuleType    = 0x0008,
        /// <summary>
        /// Numbers 9 to 30 overlap those bits: 9 is 0x8 | 0x1, so it tests true for
        /// SelectProductionRuleType and SelectUndefinedRuleType, and 15 sets all four bits.
        /// </summary>
        AllButTest_PublishedArchived_DesignerMode = 9,
        AllButTest_UnPublished_DesignerMode = 10,
        AllButTest_UnPublishedArchived_DesignerMode = 11,
        AllButTest_Archived_Design_Admin = 12,
        AllButTestAndUndefined_PublishedArchived_DesignerMode = 13,
        AllButTestAndUndefined_UnPublished_DesignerMode = 14,
        AllButTestAndUndefined_UnPublishedArchived_DesignerMode = 15,
        AllButTestAndUndefined_Archived_Design_Admin = 16,
        All_Published_DesignerMode = 17,
        ConsiderAllMaterialTypes = 18,
        SearchSystemOrCustom = 19,
        StandardAndPostProcessingStage = 20,
        ActiveCoreDefinedRuleTypes = 21,
        ActiveUserDefinedRuleTypes = 22,
        NonActiveCoreDefinedRuleTypes = 23,
        NonActiveUserDefinedRuleTypes = 24,
        UndefinedRuleType = 25,
        TestRuleType = 26,
        Custom = 27,
        Recommended = 28,
        ToolingConsideration = 29,
        Prohibited = 30,
    }
}
