/*
 * Contract for an advanced material dialog that asynchronously returns strings.
 */
using System.Threading.Tasks;

namespace MiviNor.UI.Droid.FinalScreens.Filters
{
    public interface IAdvancedDialogProvider
    {
        Task<string[]> ShowAdvancedMaterialDialog();
    }
}
