/*
 * Lets the user edit one machine. The layout shows a loading spinner until the
 * `EditMachineViewModel` task completes. `OnModelLoadedOnUiThread` then wires the menu, the
 * feature groups, the error text, the unit switch and the image to that model. Tapping the
 * choose-image area checks read permission and asks `ImageRequestHelper` for a picture.
 * `SaveImage` shows the picture at once, writes it as a JPEG temp file and hands the path to the
 * model's `UpdateImageAsync`. `OnInitialViewSetup` must run before `OnModelLoadedOnUiThread`,
 * because it creates the `GroupsController` and image helper that the later method uses.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.Machines;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Droid.Infrastructure.Bindings.Converters;
using MvvmCross.Binding.BindingContext;
using Java.IO;
using MvvmCross.Plugin.File;
using Bitmap = Android.Graphics.Bitmap;

namespace MiviNor.UI.Droid.FinalScreens.Machines
{
	/// <summary>
	/// Machine edit page.
	/// </summary>
	internal class MachineEditFragment : FragmentModelBaseTaskbar<EditMachineViewModel>
	{
		/// <summary>
		/// Menu handle created in `OnModelLoadedOnUiThread` and disposed in
		/// `OnDestroyViewSpecific`.
		/// </summary>
		private IDisposable _menuHelper;
		private ImageRequestHelper _imageRequestHelper;

		/// <summary>
		/// Keeps the most recently picked bitmap after it is put into `Image`.
		/// </summary>
		private Bitmap _resizedImage;

		private RelativeLayout _featurePage;
		private FlowLayout _menuLayoutTop;
		private UnitSwitch _unitsSwitch;
		private LinearLayout _mainLayout;
		private RelativeLayout _rightPane;
		private ImageViewEx _image;
		private LinearLayout _chooseImageLayout;
		private TextView _chooseImageCaption;
		private Android.Widget.ProgressBar _imageProgressBar;
		private TextView _errorTextView;
		private LinearLayout _progressBar;
		private TextView _loadingMessage;

		/// <summary>
		/// The model arrives as a task, and later members read it through `ModelTask.Result`, which
		/// blocks until that task has completed.
		/// </summary>
		public MachineEditFragment(Task<EditMachineViewModel> model, ModelBase parentModel = null, bool raiseNewScreenEvent = true) 
			: base(model, parentModel, raiseNewScreenEvent)
		{
		}

		/// <summary>
		/// Occurs when view is inflated.
		/// </summary>
		/// <param name="inflater">Inflater.</param>
		/// <param name="container">Container.</param>
		/// <param name="savedInstanceState">Saved state.</param>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The binding context is initialised before inflation so the fragment can bind once
			// the model arrives.
			InitBindingContext(inflater);

			// `attachToRoot` is false because the fragment manager adds the returned view to the
			// container itself.
			var view = inflater.Inflate(Resource.Layout.machine_edit, container, false);

			return view;
		}

		/// <summary>
		/// Runs the view specific initialization that does not require bindings or view model
		/// </summary>
		public override void OnInitialViewSetup()
		{
			// The main spinner stays visible until `OnModelLoadedOnUiThread` hides it.
			LoadingMessage.Text = Resource.LoadingData;
			ProgressBar.Visibility = ViewStates.Visible;

			// Must exist before `OnModelLoadedOnUiThread` assigns `Groups` and binds to it.
			GroupsController = new FeatureGroupsController(MainLayout);

		    _imageRequestHelper = new ImageRequestHelper();

		    // The image spinner stays hidden until `SaveImage` shows it during an upload.
		    ImageProgressBar.Visibility = ViewStates.Gone;
		    ChooseImageCaption.Text = Resource.LoadImage;

		    // Starts hidden; the `BindingIsValid` setter decides later whether the error is shown.
		    ErrorTextView.Visibility = ViewStates.Gone;
		}

		protected override void OnModelLoadedOnUiThread(EditMachineViewModel model)
		{
			ProgressBar.Visibility = ViewStates.Gone;

			// `DataContext` is set before the binding set is created so the bindings read from
			// this model.
			DataContext = model;

			_menuHelper = MenuHelper.CreateMenu(MenuLayoutTop, model.Menu, false);

			ChooseImageLayout.Click += async (s, e) =>
		    {
			    // If permission is refused, a toast is shown and no image is requested.
			    if (!await PermissionManager.AssertReadPermission(Activity))
			    {
				    Toast.MakeText(Activity, Resource.ErrorRetrievingData, ToastLength.Long).Show();
				    return;
			    }
			    // `SaveImage` is the callback that receives the chosen bitmap.
			    _imageRequestHelper.RequestImage(SaveImage, new Size(500, 500));
			};

			// Assigned directly so the groups appear at once; the binding below keeps later
			// changes in sync.
			GroupsController.Groups = model.Components;

			var bindingSet = this.CreateBindingSet<MachineEditFragment, EditMachineViewModel>();

			bindingSet.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);
			
			bindingSet.Bind().For(v => v.BindingImage).To(m => m.ViewModel.ImageUri);

			bindingSet.Bind(LoadingMessage).For(v => v.Text).To(m => m.LoadingMessage);
			bindingSet.Bind(GroupsController).For(v => v.Groups).To(m => m.Components);

			bindingSet.Bind(ErrorTextView).For(v => v.Text).To(m => m.ViewModel.ErrorMessage);

			bindingSet.Bind().For(v => v.BindingIsValid).To(m => m.ViewModel.IsValid);

			bindingSet.Bind(UnitsSwitch).For(v => v.Units).To(m => m.ViewModel.Units);

			// `Apply` pushes the current model values into every bound target, so each setter runs
			// once here.
			bindingSet.Apply();
		}

		public bool BindingIsValid
		{
			get { return DataContext.ViewModel.IsValid; }
			set
			{
				// A null loading task counts as not loading.
				var isLoading = BindingLoadingTask != null && !BindingLoadingTask.IsCompleted;

				ErrorTextView.Visibility = !value && !isLoading
					? ViewStates.Visible
					: ViewStates.Gone;
			}
		}

		public FeatureGroupsController GroupsController { get; set; }

		protected override void OnLoadingTaskStateChanged(bool isRunning, bool justStopped)
		{
			ProgressBar.Visibility = isRunning ? ViewStates.Visible : ViewStates.Gone;

			if (justStopped)
			{
				// When loading has just stopped, the image and validity are pushed again so the
				// view reflects the reloaded model.
				BindingImage = ModelTask.Result.ViewModel.ImageUri;
				BindingIsValid = BindingIsValid;
			}
		}

		/// <summary>
		/// The setter passes the URI's original string, or null when the URI is null.
		/// </summary>
		public System.Uri BindingImage
		{
			get { return ModelTask.Result.ViewModel.ImageUri; }
			set
			{
				ImageHelper.SetUrlDrawable(Image, value?.OriginalString);
			}
		}

		private async void SaveImage(Bitmap bitmap)
		{
			// A null bitmap leaves the image and the model unchanged.
			if (bitmap == null)
			{
				return;
			}

			if (Image.Drawable != null && ((BitmapDrawable) Image.Drawable).Bitmap.IsRecycled)
			{
				((BitmapDrawable) Image.Drawable).Bitmap.Recycle();
			}

			_resizedImage = bitmap;

			// `Post` queues the visibility change on the view's UI thread.
			ImageProgressBar.Post(() => { ImageProgressBar.Visibility = ViewStates.Visible; });

			// The picked bitmap is displayed before the upload finishes.
			Image.SetImageBitmap(_resizedImage);

			// `GetTempFileName` creates a uniquely named empty file; `FileMode.Create` then
			// overwrites it.
			var resizedFilePath = System.IO.Path.GetTempFileName();

			using (System.IO.FileStream fileStream = new System.IO.FileStream(resizedFilePath, System.IO.FileMode.Create))
			{
				// JPEG quality 80, on Android's 0–100 scale.
				await bitmap.CompressAsync(Bitmap.CompressFormat.Jpeg, 80, fileStream);
				fileStream.Flush();
				fileStream.Close();
			}

			// The stream is closed by the `using` block before the model reads the file at this
			// path.
			await ModelTask.Result.UpdateImageAsync(resizedFilePath);

			// The fragment may have been destroyed during the awaits, so views are touched only
			// while it is alive.
			if (IsAlive())
			{
				ImageProgressBar.Post(() => { ImageProgressBar.Visibility = ViewStates.Gone; });
			}
		}

		/// <summary>
		/// Called first in `OnDestroyView` to release the menu and the groups controller.
		/// </summary>
		private void OnDestroyViewSpecific()
		{
			_menuHelper?.Dispose();

			GroupsController?.Dispose();
		}

		/// <summary>
		/// Each view lookup is cached in its field on first access and cleared in `OnDestroyView`.
		/// </summary>
		public RelativeLayout FeaturePage
		{
			get { return _featurePage ?? (_featurePage = AndroidDesignerExtensions.FindViewById<RelativeLayout>(this, Resource.Id.FeaturePage)); }
		}

		public FlowLayout MenuLayoutTop
		{
			get { return _menuLayoutTop ?? (_menuLayoutTop = AndroidDesignerExtensions.FindViewById<FlowLayout>(this, Resource.Id.MenuLayoutTop)); }
		}

		public UnitSwitch UnitsSwitch
		{
			get { return _unitsSwitch ?? (_unitsSwitch = AndroidDesignerExtensions.FindViewById<UnitSwitch>(this, Resource.Id.UnitsSwitch)); }
		}

		public LinearLayout MainLayout
		{
			get { return _mainLayout ?? (_mainLayout = AndroidDesignerExtensions.FindViewById<LinearLayout>(this, Resource.Id.MainLayout)); }
		}

		public RelativeLayout RightPane
		{
			get { return _rightPane ?? (_rightPane = AndroidDesignerExtensions.FindViewById<RelativeLayout>(this, Resource.Id.RightPane)); }
		}

		public ImageViewEx Image
		{
			get { return _image ?? (_image = AndroidDesignerExtensions.FindViewById<ImageViewEx>(this, Resource.Id.Image)); }
		}

		public LinearLayout ChooseImageLayout
		{
			get { return _chooseImageLayout ?? (_chooseImageLayout = AndroidDesignerExtensions.FindViewById<LinearLayout>(this, Resource.Id.ChooseImageLayout)); }
		}

		public TextView ChooseImageCaption
		{
			get { return _chooseImageCaption ?? (_chooseImageCaption = AndroidDesignerExtensions.FindViewById<TextView>(this, Resource.Id.ChooseImageCaption)); }
		}

		public Android.Widget.ProgressBar ImageProgressBar
		{
			get { return _imageProgressBar ?? (_imageProgressBar = AndroidDesignerExtensions.FindViewById<Android.Widget.ProgressBar>(this, Resource.Id.ImageProgressBar)); }
		}

		public TextView ErrorTextView
		{
			get { return _errorTextView ?? (_errorTextView = AndroidDesignerExtensions.FindViewById<TextView>(this, Resource.Id.ErrorTextView)); }
		}

		public LinearLayout ProgressBar
		{
			get { return _progressBar ?? (_progressBar = AndroidDesignerExtensions.FindViewById<LinearLayout>(this, Resource.Id.ProgressBar)); }
		}

		public TextView LoadingMessage
		{
			get { return _loadingMessage ?? (_loadingMessage = AndroidDesignerExtensions.FindViewById<TextView>(this, Resource.Id.LoadingMessage)); }
		}

		public override void OnDestroyView()
		{
			OnDestroyViewSpecific();

			// Clearing the caches makes a recreated view be looked up again instead of reusing
			// views from the destroyed one.
			_featurePage = null;
			_menuLayoutTop = null;
			_unitsSwitch = null;
			_mainLayout = null;
			_rightPane = null;
			_image = null;
			_chooseImageLayout = null;
			_chooseImageCaption = null;
			_imageProgressBar = null;
			_errorTextView = null;
			_progressBar = null;
			_loadingMessage = null;

			base.OnDestroyView();
		}
	}
}
