using MiviNor.Enumerations.Rul;

namespace MiviNor.DataContractsInterface.RuleEngine
{
    /// <summary>
    /// Constraint within an operation; OwnerOperId points to the owning operation.
    /// </summary>
    public interface IToolSelectorConstraint : IDatabaseObject
    {
        /// <summary>
        /// Operation owner id
        /// </summary>
        long OwnerOperId { get; set; }

        /// <summary>
        /// Constraint name
        /// </summary>
        string ConstraintName { get; set; }

        /// <summary>
        /// Constraint type
        /// </summary>
        string  ConstraintType { get; set; }

        /// <summary>
        /// Constraint description
        /// </summary>
        string ConstraintDescription { get; set; }

        /// <summary>
        /// Query script
        /// </summary>
        string QueryScript { get; set; }

        /// <summary>
        /// Order of creation
        /// </summary>
        int OrderOfCreation { get; set; }

        /// <summary>
        /// Script grammar version
        /// </summary>
        string QueryScriptGrammarVersion { get; set; }
    
        /// <summary>
        /// Rule type
        /// </summary>
        RuleType RuleType { get; set; }
    }
}
