/*
 * Bootstrap action that has MvvmCross load the file plugin during setup.
 */
namespace MiviNor.UI.Droid.Bootstrap
{
    public class FilePluginBootstrap : MvvmCross.Platform.Plugins.MvxPluginBootstrapAction<MvvmCross.Plugins.File.PluginLoader>
    {
        public FilePluginBootstrap()
        {
        }
    }
}
