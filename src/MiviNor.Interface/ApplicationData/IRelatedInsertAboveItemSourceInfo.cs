using MiviNor.Interface.Provider;
using MiviNor.DataContractsInterface;

namespace MiviNor.Interface.ApplicationData
{
	/// <summary>
	/// Interface that represents the source information of tools.
	/// </summary>
	public interface IRelatedInsertAboveItemSourceInfo : IRelatedItemsSourceInfo
    {
        /// <summary>
        /// The group whose items are inserted above the current one.
        /// </summary>
        IRelatedItemsGroup RelatedItemGroup { get; }
        /// <summary>
        /// Replaces the source properties with those of the given group.
        /// </summary>
        void UpdateSourceProperties(IRelatedItemsGroup releItemsGroup);
    }
}
