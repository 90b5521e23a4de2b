/*
 * Names the kinds of publisher, with Undefined as the default value 0.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum PublisherType
    {
        Undefined = 0,
        Tool = 1,
        Machine = 2,
        MC = 3,
    }
}
