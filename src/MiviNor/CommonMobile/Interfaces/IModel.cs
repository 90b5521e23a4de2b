/*
 * Gives a screen model a read-only navigation bar model.
 */
namespace MiviNor.CommonMobile.Interfaces
{
    using MiviNor.CommonMobile.Models;

    public interface IModel
    {
        NavigationBarModel NavigationBarModel { get; }
    }
}
