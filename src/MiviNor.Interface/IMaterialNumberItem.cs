/*
 * Maps a string key to a settable material description item.
 */
namespace MiviNor.Interface
{
    public interface IMaterialNumberItem
    {
        string Key { get; }
        IMaterialDescriptionItem Description { get; set; }
    }
}
