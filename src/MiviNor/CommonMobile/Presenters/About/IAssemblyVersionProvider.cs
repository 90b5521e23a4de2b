/*
 * Returns an assembly version as a plain string.
 */
namespace MiviNor.CommonMobile.Presenters.About
{
    public interface IAssemblyVersionProvider
    {
        string GetAssemblyVersion();
    }
}
