/*
 * Declares an enum with no named members, so any OrderSource value needs a cast from an integer.
 */
namespace MiviNor.Enumerations.Crm
{
    public enum OrderSource
    {
    }
}
