/*
 * Bootstrap action that has MvvmCross load the JSON plugin during setup.
 */
namespace MiviNor.UI.Droid.Bootstrap
{
    public class JsonPluginBootstrap : MvvmCross.Platform.Plugins.MvxPluginBootstrapAction<MvvmCross.Plugins.Json.PluginLoader>
    {
        public JsonPluginBootstrap()
        {
        }
    }
}
