/*
 * Names the pieces of rule data that are localised, numbered 0 to 6; None is another name for
 * Undefined, value 0.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum RuleDataLocalizationType
    {
        Undefined                   = 0,
        SequenceName                = 1,
        SequenceDescription         = 2,
        SequenceGroupName           = 3,
        OperationName               = 4,
        OperationDescription        = 5,
        Title = 6,
        None = Undefined,
    }
}
