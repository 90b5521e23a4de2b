/*
 * Holds a settable brand and unit system pair.
 */
using MiviNor.Enumerations.Constants;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.Interface
{
    public interface IServiceContext
    {
        Enum.Brand Brand { get; set; }
        Units Units { get; set; }
    }
}
