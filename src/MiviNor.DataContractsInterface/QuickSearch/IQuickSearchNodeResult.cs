namespace MiviNor.DataContractsInterface.QuickSearch
{
    /// <summary>
    /// This is an interface for quick search returned node result.
    /// </summary>
    public interface IQuickSearchNodeResult : IDatabaseObject
    {
        string Description { get; }
        /// <summary>
        /// True when the node has no child nodes beneath it.
        /// </summary>
        bool IsTerminalNode { get; }
    }
}
