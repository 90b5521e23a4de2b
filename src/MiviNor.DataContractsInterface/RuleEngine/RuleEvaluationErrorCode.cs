namespace MiviNor.DataContractsInterface.RuleEngine
{
    /// <summary>
    /// Error Code returned by rule engine
    /// </summary>
    public enum RuleEvaluationErrorCode
    {
        /// <summary>
        /// Undefined error code
        /// </summary>
        Undefined,
        /// <summary>
        /// If primary query returns an empty set
        /// </summary>
        EmptySet,
        /// <summary>
        /// If any of the return SQL throws error
        /// </summary>
        NoFeedAndSpeedData,
    }
}
