/*
 * Contract for memory usage reports, shown with a tag or returned as text, in full or as
 * differences.
 */
namespace MiviNor.UI.Droid
{
    public interface IMemoryUsageLogger
    {
        void ShowDiff(string tag);
        void Show(string tag);

        string GetDiff();
        string Get();
    }
}
