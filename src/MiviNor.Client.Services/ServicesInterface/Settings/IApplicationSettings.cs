/*
 * Declares the settings passed into client calls: current brand, language, query context and
 * units, plus a feature brand and a CSV of tool advisor provider ids. Only the brand, language and
 * query context are read-only.
 */
using MiviNor.Common.DrateDex;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;

namespace MiviNor.Client.ServicesInterface.Settings
{
    public interface IApplicationSettings
    {
        Brand CurrentBrand { get; }
        LanguageId CurrentLanguage { get; }
        QueryContext CurrentQueryContext { get; }
        MiviNor.Enumerations.Constants.Units CurrentUnits { get; set; }
        Brand FeatureBrand { get; set; }
        string ToolAdvisorProviderIdCsv { get; set; }
    }
}
