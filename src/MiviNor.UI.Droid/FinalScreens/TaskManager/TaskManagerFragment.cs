/*
 * Shows the task manager as a cancelable dialog holding a bound task list and a "no downloads"
 * text. After view setup the list gets a TaskManagerAdapter. When the model loads it becomes the
 * DataContext, and the count of its task collection is bound to TaskCount, whose setter switches
 * between the empty message and the list. Child views are looked up lazily, and the cached
 * references are dropped when the view is destroyed.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using JetBrains.Annotations;
using MiviNor.Client.Infrastructure.View_Models.Tasks;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MiviNor.UI.Droid.FinalScreens.TaskManager
{
  class TaskManagerFragment : FragmentModelBaseDialog<TaskManagerViewModel>
  {
    private TextView _noDownloads;
    private MvxListView _listView;

    public TaskManagerFragment(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
      : base(javaReference, transfer)
    {
    }

    public TaskManagerFragment(TaskManagerViewModel model) : base(model)
    {
    }

    protected override int DialogLayoutResource
    {
      get { return Resource.Layout.taskmanager; }
    }

    protected override string DialogTitle
    {
      get { return null; }
    }

    /// <summary>
    /// Adds no buttons; OnDialogShow lets the dialog be closed with back or by touching outside it.
    /// </summary>
    protected override void SetDialogButtons(AlertDialog.Builder builder)
    {
    }

    public override void OnInitialViewSetup()
    {
      // On tall devices the list's parent is given a fixed height of 570 dp.
      if (ViewHelper.IsDeviceTall)
        ((View) ListView.Parent).LayoutParameters.Height = ViewHelper.DpToPx(570);

      ListView.Adapter = new TaskManagerAdapter(Context, AndroidBindingContext);
      ViewHelper.FixOneDpPadding(ListView);
      NoDownloads.Text = Common.ClientLocalizableResources.Resource.NoDownloads;
    }

    protected override void OnDialogShow(AlertDialog dialog)
    {
      dialog.SetCancelable(true);
      dialog.SetCanceledOnTouchOutside(true);
    }

    protected override void OnModelLoadedOnUiThread(TaskManagerViewModel model)
    {
      DataContext = model;

      // not wrapped in panels, so no need to do binding set creation in FragmentModelBase
      var set = this.CreateBindingSet<TaskManagerFragment, TaskManagerViewModel>();
      // The collection count drives TaskCount: a count of 0 shows NoDownloads and hides the list,
      // and a count of 3 does the reverse.
      set.Bind().For(v => v.TaskCount).To(m => m.TasksCollection.Count);
      set.Apply();
    }

    public int TaskCount
    {
      // The getter always returns 0; only the setter does work, when the binding pushes a new
      // count.
      get { return 0; }
      set
      {
        NoDownloads.Visibility = value == 0 ? ViewStates.Visible : ViewStates.Gone;
        ListView.Visibility = value == 0 ? ViewStates.Gone : ViewStates.Visible;
      }
    }

    private void OnDestroyViewSpecific()
    {
    }

    public TextView NoDownloads
    {
      // Found on first use and cached until OnDestroyView clears it.
      get { return _noDownloads ?? (_noDownloads = this.FindViewById<TextView>(Resource.Id.NoDownloads)); }
    }

    public MvxListView ListView
    {
      get { return _listView ?? (_listView = this.FindViewById<MvxListView>(Resource.Id.ListView)); }
    }

    /// <summary>
    /// Clearing the cache makes the next access look up views in a newly created view instead of
    /// reusing ones from the destroyed view.
    /// </summary>
    public override void OnDestroyView()
    {
      OnDestroyViewSpecific();
      _noDownloads = null;
      _listView = null;
      base.OnDestroyView();
    }
  }
}
