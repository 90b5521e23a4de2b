/*
 * Identifies a tool package by id and title and names its owning user.
 */
namespace MiviNor.Interface
{
    public interface IToolPackageInfo
    {
        long Id { get; }
        string Title { get; }
        IUser Owner { get; }
    }
}
