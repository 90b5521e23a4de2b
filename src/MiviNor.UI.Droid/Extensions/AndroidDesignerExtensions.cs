/*
 * Lets code call FindViewById directly on a FragmentBase by searching the view held in its
 * FragmentView property.
 */
using Android.Views;
using MiviNor.UI.Droid.Infrastructure;

namespace MiviNor.UI.Droid.Extensions
{
    public static class AndroidDesignerExtensions
    {
        public static T FindViewById<T>(this FragmentBase fragment, int id) where T : View
        {
            return fragment.FragmentView.FindViewById<T>(id);
        }
    }
}
