/*
 * A settable pair of material standard and material name.
 */
namespace MiviNor.Interface
{
    public interface IToolMaterial
    {
        string Standard { get; set; }
        string Material { get; set; }
    }
}
