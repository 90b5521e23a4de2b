/*
 * Exposes a single read-only text value.
 */
namespace MiviNor.Interface
{
    public interface ITextFormat
    {
        string Text { get; }
    }
}
