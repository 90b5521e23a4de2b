/*
 * Contract for a view group that hosts a child view together with its NonFragment.
 */
using Android.Views;
using MiviNor.UI.Droid.Infrastructure.NonFragments;

namespace MiviNor.UI.Droid.Infrastructure
{
    public interface INonFragmentContainer
    {
        void SetViewFragment(View child, NonFragment fragment);
        ViewGroup AsViewGroup();
    }
}
