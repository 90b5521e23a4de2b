/*
 * A drawing note with nullable right and bottom coordinates, a text identifier and the text.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IToolNote
    {
        decimal? RightX { get; set; }
        decimal? BottomY { get; set; }
        short NoteTextIdentifier { get; set; }
        string NoteText { get; set; }
    }
}
