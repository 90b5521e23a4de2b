/*
 * Names kinds of technical document by fixed number, 0 to 14 with no gaps or aliases, so each
 * stored number maps to exactly one kind.
 */
namespace MiviNor.Enumerations.Constants
{
    /// <summary>
    /// Zero is Undefined. The document kinds run from 1 to 6.
    /// </summary>
    public enum TechnicalDocType
    {
        Undefined                       = 0,
        GradeInfo                       = 1,
        InsertSelectionGuide            = 2,
        Dimensions                      = 3,
        Tolerances                      = 4,
        SpareParts                      = 5,
        OperatingConditionsGuidelines   = 6,
        /// <summary>
        /// Members from 7 to 14 carry on the same numbering after the first six kinds.
        /// </summary>
        Flag = 7,
        Generic = 8,
        Insert = 9,
        Holder = 10,
        Assembly = 11,
        Attachment = 12,
        Manual = 13,
        Brochure = 14,
    }
}
