/*
 * Adds a settable flag for whether the part is a copy.
 */
namespace MiviNor.DataContractsInterfaceToolProduct
{
    public interface IToolProductTreeAttributesExt
    {
        bool PartIsCopy { get; set; }
    }
}
