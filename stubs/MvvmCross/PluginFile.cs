// Stands in for the MvvmCross File plugin (MvvmCross.Plugin.File): its file store interface, under
// which the app imports the namespace; the app reads and writes files with System.IO itself.
namespace MvvmCross.Plugin.File
{
    public interface IMvxFileStore { }
}
