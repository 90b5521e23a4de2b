/*
 * Data service that gives the current user's tool library items as object ids grouped by Brand.
 * LoadToolLibraryItemsForCurrentUser is a separate call that returns nothing.
 */
namespace MiviNor.Interface.ApiManagers
{
    using System.Collections.Generic;
    using Enumerations.Enum;
    using Provider;

    public interface IToolLibraryItemsProvider : IDataServiceProvider
    {
        Dictionary<Brand, List<long>> GetToolLibraryItemsForCurrentUser();

        /// <summary>
        /// This overload takes a brand-to-ids map with the same shape as its result.
        /// </summary>
        Dictionary<Brand, List<long>> GetToolLibraryItemsForCurrentUser(
            Dictionary<Brand, List<long>> brandToObjectIds);

        void LoadToolLibraryItemsForCurrentUser();
    }
}
