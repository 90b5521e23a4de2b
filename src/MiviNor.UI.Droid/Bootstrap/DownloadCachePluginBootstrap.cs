/*
 * Bootstrap action that has MvvmCross load the download cache plugin during setup.
 */
namespace MiviNor.UI.Droid.Bootstrap
{
    public class DownloadCachePluginBootstrap : MvvmCross.Platform.Plugins.MvxPluginBootstrapAction<MvvmCross.Plugins.DownloadCache.PluginLoader>
    {
        public DownloadCachePluginBootstrap()
        {
        }
    }
}
