/*
 * One language: its id, two-letter ISO name, English and native names, and a settable culture
 * name.
 */
using MiviNor.Enumerations.Oav;

namespace MiviNor.DataContractsInterface
{
    public interface ILanguageInformation
    {
        LanguageId Language { get; }
        string TwoLetterISOLanguageName { get; }
        string EnglishCaptionName { get; }
        string NativeName { get; }
        string CultureInfoName { get; set; }
    }
}
