namespace MiviNor.DataContractsInterface.QuickSearch
{
    /// <summary>
    /// This is an interface for quick search returned product result.
    /// </summary>
    public interface IQuickSearchProductResult : IDatabaseObject
    {
        string OrderNumber { get; }
        /// <summary>
        /// ANSI and ISO catalog numbers are separate fields because one product can carry both.
        /// </summary>
        string ANSICatalogNumber { get; }
        string ISOCatalogNumber { get; }
        string Grade { get; }
        string CustomerPartNumber { get; }
        string ImageName { get; }
        /// <summary>
        /// Nullable because a product need not belong to a module; ModuleDescription goes with this
        /// id.
        /// </summary>
        long? ModuleObjectId { get; }
        string ModuleDescription { get; }
        bool IsActive { get; }
        /// <summary>
        /// Null means replacement status is unknown, which is distinct from false.
        /// </summary>
        bool? HasReplacement { get; }
    }
}
