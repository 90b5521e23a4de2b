using MiviNor.Enumerations.Rul;

namespace MiviNor.DataContractsInterface.RuleEngine
{
    /// <summary>
    /// This interface provide the property names and values of tool selector rule
    /// </summary>
    public interface IToolSelectorRule : IDatabaseObject
    {
        /// <summary>
        /// Rule name
        /// </summary>
        string RuleName { get; set; }

        /// <summary>
        /// Rule description
        /// </summary>
        string RuleDescription { get; set; }

        /// <summary>
        /// Rule feature
        /// </summary>
        long RuleFeatureId { get; set; }

        /// <summary>
        /// Script return value it is used reused rule
        /// </summary>
        string FeatureParameterScript { get; set; }

        /// <summary>
        /// Rule type
        /// </summary>
        RuleType RuleType { get; set; }
    }
}
