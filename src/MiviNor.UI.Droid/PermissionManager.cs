/*
 * Checks and requests runtime permissions for contacts and external storage, turning Android's
 * callback-based request into an awaitable Task. Each request gets its own request code, mapped to
 * a TaskCompletionSource. The activity's permission-result callback must pass that code and the
 * grant results to OnRequestPermissionResult, which completes the task the requester is awaiting.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace MiviNor.UI.Droid
{
    internal static class PermissionManager
    {
        /// <summary>
        /// Request codes count up from 7, one per request, and serve as the keys of the
        /// pending-request table.
        /// </summary>
        private static int _nextRequestCode = 7;
        private static readonly Dictionary<int, TaskCompletionSource<Permission[]>> RequestCompletionSources = new Dictionary<int, TaskCompletionSource<Permission[]>>();

        public static bool HasContactsPermission(Context ctx)
        {
            return HasPermission(ctx, Manifest.Permission.ReadContacts);
        }

        public static Task<bool> AssertContactsPermission(Activity ctx)
        {
            return AssertPermission(ctx, Manifest.Permission.ReadContacts);
        }

        public static Task<bool> AssertWritePermission(Activity ctx)
        {
            return AssertPermission(ctx, Manifest.Permission.WriteExternalStorage);
        }
        
        public static Task<bool> AssertReadPermission(Activity ctx)
        {
            return AssertPermission(ctx, Manifest.Permission.ReadExternalStorage);
        }

        private static async Task<bool> AssertPermission(Activity ctx, string permission)
        {
            if (HasPermission(ctx, permission))
            {
                return true;
            }
            
            // Below API 23, permissions are granted at install time, so a permission not already
            // held cannot be requested now.
            if ((int)Build.VERSION.SdkInt < 23)
            {
                return false;
            }

            if (ActivityCompat.ShouldShowRequestPermissionRationale(ctx, permission))
            {
                await ShowExplanationForPermission(ctx, permission);
            }

            var requestCode = _nextRequestCode++;

            var tcs = new TaskCompletionSource<Permission[]>();

            // The entry is stored before the request is issued, so the result callback can find
            // it.
            lock (RequestCompletionSources)
            {
                RequestCompletionSources.Add(requestCode, tcs);
            }

            ActivityCompat.RequestPermissions(ctx, new string[] { permission }, requestCode);

            await tcs.Task;

            if (!tcs.Task.IsCompleted)
            {
                return false;
            }

            // Only the first result is checked because exactly one permission was requested. An
            // empty array, as when the request is interrupted, yields false.
            return tcs.Task.Result.Length > 0 && tcs.Task.Result[0] == Permission.Granted;
        }

        public static void OnRequestPermissionResult(int requestCode, Permission[] grantResults)
        {
            lock (RequestCompletionSources)
            {
                // The indexer throws if the code was not issued by this class or is no longer
                // pending. The entry is removed once its task is completed.
                RequestCompletionSources[requestCode].SetResult(grantResults);
                RequestCompletionSources.Remove(requestCode);
            }
        }

        private static bool HasPermission(Context ctx, string permission)
        {
            return ContextCompat.CheckSelfPermission(ctx, permission) == Permission.Granted;
        }

        private static Task ShowExplanationForPermission(Activity ctx, string permission)
        {
            return Task.CompletedTask;
        }
    }
}
