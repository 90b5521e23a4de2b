/*
 * Property value with a nullable sequence and a nullable language id.
 */
using MiviNor.Enumerations.Oav;

namespace MiviNor.DataContractsInterface
{
    public interface IObjectPropertyLanguageSequenceValue: IObjectPropertyValue
    {
        int? Sequence { get; set; }
        LanguageId? LanguageId { get; set; }
    }
}
