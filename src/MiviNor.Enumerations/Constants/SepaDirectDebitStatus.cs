/*
 * Names the states of a SEPA direct debit, with Undefined as value 0.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum SepaDirectDebitStatus
    {
        Undefined = 0,
        Processing = 1,
        Rejected = 2,
        Processed = 3,
        NotProcessed = 4,
        Transformed = 5,
        Contested = 6,
        ToReplay = 7,
        ToGenerate = 8,
        ToProcess = 9,
    }
}
