/*
 * Lets an object carry an arbitrary read-write Tag value.
 */
namespace MiviNor.Client.Infrastructure.Data
{
    public interface ITag
    {
        object Tag { get; set; }
    }
}
