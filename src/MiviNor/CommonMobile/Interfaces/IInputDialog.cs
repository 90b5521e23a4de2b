/*
 * Shows an input dialog asynchronously; the validator delegate turns the entered string into a
 * validation result.
 */
namespace MiviNor.CommonMobile.Interfaces
{
    using System.Threading.Tasks;

    public delegate InputDialogValidationResult InputDialogValidator(string value);

    public interface IInputDialog
    {
        Task<string> Show(InputDialogParameters parameters);
    }
}
