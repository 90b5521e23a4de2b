/*
 * History page with a root flag, where object's own ToString already satisfies the ToString
 * declaration.
 */
namespace MiviNor.Interface
{
    public interface IHistoryPage
    {
        bool IsRootPage { get; }
        string ToString();
    }
}
