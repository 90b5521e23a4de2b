namespace MiviNor.DataContractsInterface.CustomSolution
{
    /// <summary>
    /// Gets a value that indicates whether any toolitems in the tool assembly have product data that is different than what
    /// was last known on the server when the last export job completed.
    /// </summary>
    public enum ProductDataAvailabilityStatus
    {
        /// <summary>
        /// Data for non-OPAL brands is not publicly available.
        /// </summary>
        Undefined,
        /// <summary>
        /// One or more tool items in the assmebly is not yet available on the server or the publisher.
        /// </summary>
        NotReady,
        /// <summary>
        /// All items in the tool assembly are available on the server but not all items are available
        /// on the publisher por public consumption.
        /// </summary>
        AllDataReady
    }

}
