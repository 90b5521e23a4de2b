/*
 * Listens for the system proxy-change broadcast and calls ImageHelper.UpdateProxy when it arrives.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Runtime;

namespace MiviNor.UI.Droid
{
    public class MiviNorBroadcastReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Each call creates a new receiver instance and registers it on the given context,
        /// filtered to this single action.
        /// </summary>
        public static void Register(Context context)
        {
            var momBroadCastReceiver = new MiviNorBroadcastReceiver();

            var intentFilter = new IntentFilter();

            intentFilter.AddAction("android.intent.action.PROXY_CHANGE");

            context.RegisterReceiver(momBroadCastReceiver, intentFilter);
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action.Equals("android.intent.action.PROXY_CHANGE"))
            {
                ImageHelper.UpdateProxy();//Invoked when proxy changes
            }
        }
    }
}
