/*
 * Lists product flags; the enum has no Flags attribute, and Undefined is at zero.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum ProductFlag
    {
        Undefined = 0,
        MakeToOrder = 1,
    }
}
