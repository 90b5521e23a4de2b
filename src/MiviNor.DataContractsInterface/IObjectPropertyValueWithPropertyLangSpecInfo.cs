/*
 * Property value plus its invariant key, language-specific property name and value description.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IObjectPropertyValueWithPropertyLangSpecInfo : IObjectPropertyValue
    {
        string InvariantPropertyKey { get; set; }
        string LanguageSpecificPropertyName { get; set; }
        string LanguageSpecificValueDescription { get; set; }
    }
}
