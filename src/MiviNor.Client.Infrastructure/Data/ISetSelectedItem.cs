/*
 * A single parameterless SetSelectedItem call with no return value.
 */
namespace MiviNor.Client.Infrastructure.Data
{
    public interface ISetSelectedItem
    {
        void SetSelectedItem();
    }
}
