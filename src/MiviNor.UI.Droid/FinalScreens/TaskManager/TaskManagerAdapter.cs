/*
 * Picks a row layout from the type of each task view model in the task manager list. It then lets
 * the MvvmCross adapter inflate and bind that row, gives download-file and server-task rows a
 * white or gray background, and pads every row 5 dp on the left and right.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using JetBrains.Annotations;
using MiviNor.Client.Infrastructure.View_Models.Tasks;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MiviNor.UI.Droid.FinalScreens.TaskManager
{
  class TaskManagerAdapter : MvxAdapter
  {
    /// <summary>
    /// Computed once, when the class is first used, by converting 5 dp to pixels.
    /// </summary>
    private static readonly int FiveDp = ViewHelper.DpToPx(5);
    public TaskManagerAdapter(Context context) : base(context)
    {
    }

    public TaskManagerAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
    {
    }

    /// <summary>
    /// Xamarin.Android uses this constructor to wrap an existing Java peer.
    /// </summary>
    public TaskManagerAdapter(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
    {
      // The templateId passed in is overridden: export jobs get cellexportjob, server tasks get
      // cellservertask, and any other model falls through to celldownloadfile.
      templateId = dataContext is  TaskExportJobViewModel ? Resource.Layout.cellexportjob :
        dataContext is ServerTaskViewModel ? Resource.Layout.cellservertask :
        Resource.Layout.celldownloadfile;
      
      var view = base.GetBindableView(convertView, dataContext, parent, templateId);

      // can't easily do it with bindings
      if (dataContext is TaskDownloadFileViewModel fileModel)
        view.SetBackgroundResource(fileModel.IsWhite ? Resource.Color.white : Resource.Color.newTreeRowGray);

      // IsWhite selects white; otherwise the gray tree-row color is used.
      if (dataContext is ServerTaskViewModel serverTask)
        view.SetBackgroundResource(serverTask.IsWhite ? Resource.Color.white : Resource.Color.newTreeRowGray);

      // Applied on every call, so recycled rows end up with the same padding.
      view.SetPadding(FiveDp, 0, FiveDp, 0);
      return view;
    }
  }
}
