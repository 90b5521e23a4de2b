/*
 * Declares one command that opens library management for a ToolLibraryType.
 */
using MiviNor.Enumerations.User;

namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IToolLibraryActions
    {
        /// <summary>
        /// selectedAssemblyId defaults to 0.
        /// </summary>
        void ShowLibraryManagement(ToolLibraryType toolLibraryType, long selectedAssemblyId = 0);
    }
}
