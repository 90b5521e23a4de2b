/*
 * Shows operation result messages in an alert dialog with a title and an OK button that runs the
 * view model's OkCommand. OnCreateDialog inflates the dialog view through the binding context.
 * When the model task completes, the loaded model becomes the data context and an adapter over its
 * ResultMessages fills the list. ResultDisplayAdapter turns each message into a row with an icon
 * loaded from a URL and the message text.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Runtime;
using Android.Widget;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using LocalizedResource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.UI.Droid.FinalScreens.MessagingCenter
{
  public class ResultDisplayFragment : FragmentModelBase<ResultDisplayViewModel>
  {
    /// <summary>
    /// Constructor the Xamarin runtime uses when it needs a managed instance for an existing Java
    /// object.
    /// </summary>
    public ResultDisplayFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// Wraps an already available model in a completed task, so the base class's loading path is
    /// reused unchanged.
    /// </summary>
    public ResultDisplayFragment(ResultDisplayViewModel model, ModelBase parentModel = null) : base(Task.FromResult(model), parentModel) { }

    public override Dialog OnCreateDialog(Bundle savedInstanceState)
    {
      var builder = new AlertDialog.Builder(Activity);
      DialogView = AndroidBindingContext.BindingInflate(Resource.Layout.RESULT_DISPLAY_DIALOG_LAYOUT, null);
      // The null-conditional call makes OK do nothing if it is tapped before a data context is
      // set.
      builder.SetView(DialogView)
        .SetPositiveButton(LocalizedResource.OK, (s, e) => { DataContext?.OkCommand.Execute(null); })
        .SetTitle(LocalizedResource.OperationResultMessages);

      return builder.Create();
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      // When used as a dialog, DialogView is already set, so returning null keeps the fragment
      // from creating a second view.
      return DialogView != null ? null : base.OnCreateView(inflater, container, savedInstanceState);
    }

    public override void OnInitialViewSetup()
    {

    }

    protected override void OnModelLoadedOnUiThread(ResultDisplayViewModel model)
    {
      DataContext = model;
      // The adapter is given the model's collection itself, not a copy.
      DialogView.FindViewById<ListView>(Resource.Id.listView).Adapter = new ResultDisplayAdapter(model.ResultMessages);
    }
  }

  /// <summary>
  /// Only Count and GetView carry data; GetItem and GetItemId return placeholders.
  /// </summary>
  public class ResultDisplayAdapter : BaseAdapter
  {
    private readonly ObservableCollection<RequestResultMessageViewModel> _items;
    public ResultDisplayAdapter(ObservableCollection<RequestResultMessageViewModel> items)
    {
      _items = items;
    }

    public override Java.Lang.Object GetItem(int position)
    {
      return null; //nothing useful to return
    }

    public override long GetItemId(int position)
    {
      return 0; //nothing useful to return
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      // A recycled row is reused, and a new one is inflated only when none is supplied.
      if (convertView == null)
        convertView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.RESULT_DISPLAY_LIST_ITEM, parent, false);

      var mainLayout = (ViewGroup)convertView;

      var image = mainLayout.FindViewById<ImageViewEx>(Android.Resource.Id.Icon1);
      // The image is requested at the size given in the icon view's layout params.
      image.SetUrlDrawable(_items[position].Image.Url, new Size(image.LayoutParameters.Width, image.LayoutParameters.Height));
      var textView = mainLayout.FindViewById<TextView>(Android.Resource.Id.Text1);
      textView.Text = _items[position].Message;

      return convertView;
    }

    /// <summary>
    /// A null collection counts as zero rows.
    /// </summary>
    public override int Count => _items?.Count ?? 0;
  }
}
