/*
 * Shows and edits a job's information tab: name and notes fields, a material and a machine
 * drop-down, a job image, a share switch and a grid of machine details. The model arrives as a
 * task. Until it has loaded, the image selector stays disabled. Once it loads, the fragment sets
 * it as DataContext and applies MvvmCross bindings whose targets are mostly the fragment's own
 * Binding* properties, and their setters rebuild or update views. Machine selection flows both
 * ways: a spinner pick writes DalModel.SelectedMachine, and a change to that property moves the
 * spinner. Picking an image checks read permission, requests a bitmap, saves it as a temporary
 * JPEG and hands the path to the model.
 */
namespace MiviNor.UI.Droid.FinalScreens.Jobs
{
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;

    using Android.Content;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Runtime;
    using Android.Support.V4.Content;
    using Android.Text;
    using Android.Text.Style;
    using Android.Views;
    using Android.Widget;

    using MiviNor.Client.Infrastructure.ViewModels;
    using MiviNor.Client.Infrastructure.View_Models.Machine;
    using MiviNor.CommonMobile;
    using MiviNor.CommonMobile.Interfaces;
    using MiviNor.CommonMobile.Presenters.Jobs;
    using MiviNor.Common;
    using MiviNor.Enumerations;
    using MiviNor.MobilePresenters.Presenters.Jobs;
    using MiviNor.UI.Droid.Extensions;
    using MiviNor.UI.Droid.Infrastructure;

    using MvvmCross.Binding.BindingContext;

    using ClientResource = MiviNor.Common.ClientLocalizableResources.Resource;
    using Size = System.Drawing.Size;

    /// <summary>
    /// Implements IOnClickListener only so the image selector layout can route its clicks to
    /// OnClick.
    /// </summary>
    public class JobEditInformationDetailsFragment : FragmentModelBase<EditJobTabPresenter.Model>, View.IOnClickListener
    {
        /// <summary>
        /// Created in OnInitialViewSetup; OnClick uses it to request a bitmap, which it delivers to
        /// SaveImage.
        /// </summary>
        private ImageRequestHelper _imageRequestHelper;

        /// <summary>
        /// Resolved in OnInitialViewSetup; the null-conditional use in BindingLoadingTask covers a
        /// binding update that arrives before that.
        /// </summary>
        private IWorkflowAggregator _workflowAggregator;

        /// <summary>
        /// Disposable returned by MenuHelper.CreateMenu; released in OnDestroyViewSpecific.
        /// </summary>
        private IDisposable _menu;

        /// <summary>
        /// Holds the last bitmap delivered to SaveImage, which is also the one shown in Image.
        /// </summary>
        private Bitmap _resizedImage;

        /// <summary>
        /// This and the following view fields cache FindViewById results. They are filled lazily by
        /// the matching properties and reset to null in OnDestroyView, so a recreated view is
        /// looked up again.
        /// </summary>
        private LinearLayout _menuLayoutTop;

        private EditText _jobNameEdit;

        private DropDownList _materialSpinner;

        private DropDownList _selectMachineSpinner;

        private ImageViewEx _image;

        private ProgressBar _imageProgressBar;

        private SwitchWithDisableReason _shareSwitch;

        private ImageView _shareImage;

        private TextView _shareLabel;

        private LinearLayout _chooseImageLayout;

        private TextView _chooseImageCaption;

        private ImageViewEx _machineImage;

        private Android.Support.V7.Widget.GridLayout _detailsLayout;

        private EditText _notesEdit;

        private EditText _jobThreadField;

        /// <summary>
        /// The model task is handed to the base class; the fragment reads it afterwards through
        /// ModelTask and the loaded-model callback.
        /// </summary>
        public JobEditInformationDetailsFragment(Task<EditJobTabPresenter.Model> model)
            : base(model)
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.Debug(nameof(this.OnCreateView));
            // The binding context has to exist before BindingInflate, which uses it so the
            // layout's binding attributes take effect.
            this.InitBindingContext(inflater);
            
            return this.AndroidBindingContext.BindingInflate(Resource.Layout.fragment_editjob_information, container, false);
        }

        /// <summary>
        /// Runs before the model is available, so it only hooks input handlers and the click
        /// listener; the image selector is disabled here and re-enabled in OnModelLoadedOnUiThread.
        /// </summary>
        public override void OnInitialViewSetup()
        {
            this.Debug(nameof(this.OnInitialViewSetup));

            this._imageRequestHelper = new ImageRequestHelper();

            this._workflowAggregator = Bootstrapper.Container.Resolve<IWorkflowAggregator>();

            // Left empty until the BindingIsShared setter fills it from the bound share state.
            this.ShareLabel.Text = string.Empty;

            // Fixes a bug where focus changed triggers the validation bug
            this.JobNameEdit.TextChanged += this.EditOnTextChanged;
            this.JobNameEdit.FocusChange += this.EditOnFocusChange;
            this.NotesEdit.TextChanged += this.EditOnTextChanged;
            this.NotesEdit.FocusChange += this.EditOnFocusChange;

            // Text attached to the switch as its disable reason; the switch is disabled when
            // DalModel.IsOwnedByCurrentUser is false, through the binding set up below.
            this.ShareSwitch.DisableReason = ClientResource.UnShareNotAllowed;

            // Clicks reach OnClick, which accepts only this layout's id and throws for any other
            // view.
            this.ChooseImageLayout.SetOnClickListener(this);
            this.ChooseImageLayout.Clickable = true;

            // temporarily disable buttons
            this.EnableButtons(false);
        }

        /// <summary>
        /// Clears any error once the field loses focus, so a special-character error does not stay
        /// after the user leaves the field.
        /// </summary>
        private void EditOnFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                ((EditText)sender).Error = null;
            }
        }

        /// <summary>
        /// Removes '&lt;' and '&gt;' from the name and notes fields. Example: "ab&lt;c" with the
        /// cursor at 4 becomes "abc", and the cursor is clamped to min(4, 3) = 3.
        /// </summary>
        private void EditOnTextChanged(object sender, TextChangedEventArgs e)
        {
            var edit = (EditText)sender;

            if (e.Text.Contains('<') || e.Text.Contains('>'))
            {
                var selectionEnd = edit.SelectionEnd;
                // Assigning Text raises TextChanged again; that nested call finds no brackets and
                // clears Error, so the error must be set after this line, as below.
                edit.Text = edit.Text.Replace("<", string.Empty).Replace(">", string.Empty);
                // Removing characters shortens the text, so the old cursor position can be past
                // the end and must be clamped.
                edit.SetSelection(Math.Min(selectionEnd, edit.Text.Length));
                edit.Error = ClientResource.SpecialCharNotAllowed;
            }
            else
            {
                edit.Error = null;
            }
        }

        /// <summary>
        /// Called with the loaded model; enables the image selector, binds the model and builds the
        /// menu and material adapter.
        /// </summary>
        protected override void OnModelLoadedOnUiThread(EditJobTabPresenter.Model model)
        {
            this.EnableButtons(true);

            ImageHelper.SetUrlDrawable(this.Image, model.ImagePath);

            // DataContext must be set before the binding set is created and applied, since the
            // bindings resolve against it.
            this.DataContext = model;

            var bindingSet = this.CreateBindingSet<JobEditInformationDetailsFragment, EditJobTabPresenter.Model>();
                
            bindingSet.Bind(this.ShareSwitch).For(v => v.Checked).To(m => m.DalModel.IsShared);
            bindingSet.Bind(this.ShareSwitch).For(v => v.Enabled).To(m => m.DalModel.IsOwnedByCurrentUser);
            // Bind() with no view targets this fragment's own properties; their setters do the
            // view work, and most of their getters are placeholders.
            bindingSet.Bind().For(v => v.BindingIsShared).To(m => m.DalModel.IsShared);
            bindingSet.Bind().For(v => v.BindingLoadingTask).To(m => m.DalModel.ExecuteAsyncTask);
            bindingSet.Bind().For(v => v.BindingMachines).To(m => m.DalModel.Machines);
            bindingSet.Bind().For(v => v.BindingSelectedMachine).To(m => m.SelectedMachine);
            bindingSet.Bind().For(v => v.BindingDalSelectedMachine).To(m => m.DalModel.SelectedMachine);
            // Apply pushes the current model values, so each Binding* setter runs once here with
            // the initial data.
            bindingSet.Apply();

            ImageHelper.SetUrlDrawable(this.Image, model.ImagePath);

            // find "Download to files" menu items and add a permission check prior to showing the file requester
            foreach (var m in this.DataContext.Menu)
            {
                // Only items that have submenu content get the permission check, which runs before
                // their submenu items are fetched.
                if (m.GetSubmenuItems != null)
                {
                    // Returns false after showing a toast when write permission is refused, and
                    // true otherwise.
                    m.PreGetSubmenuItems = async () =>
                    {
                        var result = await PermissionManager.AssertWritePermission(this.Activity);

                        // If we can't get the permission, we can't download the file. Display an error.
                        if (!result)
                        {
                            Toast.MakeText(this.Activity, ClientResource.DownloadError, ToastLength.Long).Show();
                        }

                        return result;
                    };
                }
            }

            // The menu is built after the loop, so its items already carry the permission hooks.
            this._menu = MenuHelper.CreateMenu(this.MenuLayoutTop, this.DataContext.Menu);

            // Adapter setup errors are shown to the user only while the fragment is still alive;
            // the isFatal result is not used.
            try
            {
                var matAdapter = new DropDownListMaterialFeatureAdapter(
                    this.DataContext.DalModel.Materials,                      
                    this.DataContext.DalModel.SelectedMaterialInfo);
                matAdapter.ShowAdvancedMaterial = this.DataContext.DalModel.ShowAdvancedMaterial;
                matAdapter.IsRootSelectable = true;

                // Null event args are ignored. Otherwise the adapter's value becomes the job's
                // material, and Material is then refreshed from DalModel.JobInfo.
                matAdapter.SelectionMade += (s, e) =>
                {
                    if (e == null)
                    {
                        return;
                    }

                    this.DataContext.DalModel.SelectedMaterialInfo = matAdapter.SelectedValue;

                    // Update also value in the imagePopup window
                    this.DataContext.Material = this.DataContext.DalModel.JobInfo.Material;
                };
                this.MaterialSpinner.DropDownAdapter = matAdapter;
            }
            catch (Exception e)
            {
                if (this.IsAlive())
                {
                    bool isFatal;
                    this.DisplayExceptionMessage(new ExceptionMessageViewModel { Message = e.Message }, out isFatal);
                }
            }
        }

        /// <summary>
        /// The getter always returns null; only the setter matters. Each new machines collection
        /// gets a new spinner adapter.
        /// </summary>
        public ObservableCollection<MachineViewModel> BindingMachines
        {
            get
            {
                return null;
            }

            set
            {
                // Null is treated as an empty list, so the spinner still gets an adapter that
                // carries the add-machine button.
                if (value == null)
                {
                    value = new ObservableCollection<MachineViewModel>();
                }

                // This is -1 when DataContext is null or the selected machine is not in the list;
                // both checks below then skip preselection.
                var selectedIndex = value.IndexOf(this.DataContext?.DalModel.SelectedMachine);

                var spinnerAdapter = this.SelectMachineSpinner.DropDownAdapter as DropDownListSimpleAdapter;
                if (spinnerAdapter != null)
                {
                    // The old adapter is unhooked so it cannot keep calling the handler after it
                    // is replaced.
                    spinnerAdapter.SelectionMade -= this.MachineSpinnerOnSelectionMade;
                }

                // Names are projected in list order, so an adapter index maps straight back to
                // DalModel.Machines in MachineSpinnerOnSelectionMade. TopButtons adds an "add new
                // machine" entry that runs the model's command.
                spinnerAdapter = new DropDownListSimpleAdapter(value.Select(x => x.Name).ToList())
                                     {
                                         TopButtons =
                                             new System.Collections.Generic.Dictionary
                                             <string, System.Windows.Input.ICommand>
                                                 {
                                                     {
                                                         ClientResource.AddNewMachine,
                                                         this.DataContext?.DalModel.AddNewMachineCommand
                                                     }
                                                 }
                                     };
                spinnerAdapter.SelectionMade += this.MachineSpinnerOnSelectionMade;
                if (selectedIndex >= 0)
                {
                    spinnerAdapter.SelectedIndex = selectedIndex;
                }

                this.SelectMachineSpinner.DropDownAdapter = spinnerAdapter;

                if (selectedIndex >= 0)
                {
                    this.SelectMachineSpinner.SetSelection(selectedIndex);
                }
            }
        }

        /// <summary>
        /// Maps the adapter's selected index back to a machine. It writes only when the index is in
        /// range and the machine differs from the current one, which keeps the update from looping
        /// with BindingDalSelectedMachine. Example: with 3 machines, index 3 is ignored.
        /// </summary>
        private void MachineSpinnerOnSelectionMade(object sender, EventArgs eventArgs)
        {
            var spinnerAdapter = this.SelectMachineSpinner.DropDownAdapter as DropDownListSimpleAdapter;

            var index = spinnerAdapter.SelectedIndex;

            if (this.DataContext?.DalModel.Machines == null)
            {
                return;
            }

            if (index >= 0 && index < this.DataContext.DalModel.Machines.Count
                && this.DataContext.DalModel.SelectedMachine != this.DataContext.DalModel.Machines[index])
            {
                this.DataContext.DalModel.SelectedMachine = this.DataContext.DalModel.Machines[index];
            }
        }

        /// <summary>
        /// Reverse path: a model-side machine change moves the spinner. A value not in the list
        /// gives -1 and leaves the spinner alone. Comparing against the adapter's index means a
        /// change that began in the spinner is not applied again.
        /// </summary>
        public MachineViewModel BindingDalSelectedMachine
        {
            get
            {
                return this.DataContext.DalModel.SelectedMachine;
            }

            set
            {
                if (this.DataContext?.DalModel.Machines == null)
                {
                    return;
                }

                var index = this.DataContext.DalModel.Machines.IndexOf(value);

                var spinnerAdapter = this.SelectMachineSpinner.DropDownAdapter as DropDownListSimpleAdapter;
                if (index >= 0 && spinnerAdapter != null && spinnerAdapter.SelectedIndex != index)
                {
                    spinnerAdapter.SelectedIndex = index;

                    this.SelectMachineSpinner.SetSelection(index);
                }
            }
        }

        /// <summary>
        /// The setter passes only unfinished tasks to the workflow aggregator with the model's wait
        /// message; null or completed tasks are ignored.
        /// </summary>
        public override Task BindingLoadingTask
        {
            get
            {
                // pretty stupid, but makes MvvmCross happy
                return this.ModelTask.Result.DalModel.ExecuteAsyncTask;
            }

            set
            {
                if (value?.IsCompleted == false)
                {
                    this._workflowAggregator?.StartLoading(value, this.ModelTask.Result.DalModel.WaitMessage);
                }
            }
        }

        /// <summary>
        /// Every assignment clears the details grid first; null leaves it empty and does not change
        /// the machine image.
        /// </summary>
        public MachineInfo BindingSelectedMachine
        {
            get
            {
                return this.DataContext.SelectedMachine;
            }

            set
            {
                this.DetailsLayout.RemoveAllViews();
                if (value == null)
                {
                    return;
                }

                // Theme attributes are read into a typed array, which is recycled after the loop.
                var attrsWorkflowTabsIcons = this.Context.Theme.ObtainStyledAttributes(new[] { Resource.Attribute.workgroupTabsTextColor });

                // A machine without an image gets an empty URL.
                var url = value.Image == null ? string.Empty : value.Image.OriginalString;
                ImageHelper.SetUrlDrawable(this.MachineImage, url, new Size(200, 500));

                foreach (var item in value.Informations)
                {
                    // Each information entry gets its own 300dp-wide table with stretched columns,
                    // filled with views from MachineInfoHelper.
                    var table =
                        new TableLayout(this.Activity)
                            {
                                LayoutParameters = new ViewGroup.MarginLayoutParams(ViewHelper.DpToPx(300), ViewGroup.LayoutParams.WrapContent),
                                StretchAllColumns = true
                            };

                    // Index 0 is the only attribute requested, the workgroup tab text color
                    // attribute.
                    table.Background = attrsWorkflowTabsIcons.GetDrawable(0);

                    var padding = ViewHelper.DpToPx(5);                    
                    table.SetPadding(padding, 0, padding, padding);

                    foreach (var info in MachineInfoHelper.GetInfoViews(new[] { item }, this.Activity))
                    {
                        table.AddView(info);
                    }

                    this.DetailsLayout.AddView(table);

                    // Adds 5dp of spacing below and to the right of each table, the same as its
                    // padding.
                    var layoutParams = (ViewGroup.MarginLayoutParams)table.LayoutParameters;
                    layoutParams.BottomMargin = padding;
                    layoutParams.RightMargin = padding;
                }

                attrsWorkflowTabsIcons.Recycle();
            }
        }

        /// <summary>
        /// View binding to the job share.
        /// </summary>
        public bool BindingIsShared
        {
            get
            {
                return false;
            }

            // Shows the share icon and the styled label when shared, and the plain invitation text
            // otherwise; the getter always returns false.
            set
            {
                this.ShareImage.Visibility = value ? ViewStates.Visible : ViewStates.Gone;

                if (value)
                {
                    this.ShareLabel.SetText(GetSharedWithWorkgroupText(this.Context), TextView.BufferType.Spannable);
                }
                else
                {
                    this.ShareLabel.Text = ClientResource.ShareWithYourWorkGroup;
                }
            }
        }

        /// <summary>
        /// Joins Shared and WithYourWorkGroup with a space. Both spans cover 0 to Shared.Length, so
        /// only the first part is bold italic and colored; ExclusiveExclusive keeps the spans from
        /// growing when text is inserted at their edges.
        /// </summary>
        public static ISpannable GetSharedWithWorkgroupText(Context ctx)
        {
            var spannableString =
                Android.Text.SpannableFactory.Instance.NewSpannable(ClientResource.Shared + " " + ClientResource.WithYourWorkGroup);
            var sharedLength = ClientResource.Shared.Length;
            spannableString.SetSpan(
                new StyleSpan(TypefaceStyle.BoldItalic),
                0,
                sharedLength,
                SpanTypes.ExclusiveExclusive);
            spannableString.SetSpan(
                new ForegroundColorSpan(new Android.Graphics.Color(ContextCompat.GetColor(ctx, Resource.Color.colorActionBar))),
                0,
                sharedLength,
                SpanTypes.ExclusiveExclusive);

            return spannableString;
        }

        private void EnableButtons(bool enable)
        {
            this.ChooseImageLayout.Enabled = enable;
            // The layout is dimmed to 35% opacity while disabled, so the state is also visible.
            this.ChooseImageLayout.Alpha = enable ? 1f : 0.35f;
        }

        /// <summary>
        /// Click either the picture or the browse caption.
        /// </summary>
        /// <param name="v">the v</param>
        public async void OnClick(View v)
        {
            if (v.Id == Resource.Id.ImageSelectorLayout)
            {
                // The image request is made only after read permission is granted; a refusal shows
                // a toast and stops.
                var permissionResult = await PermissionManager.AssertReadPermission(this.Activity);
                if (!permissionResult)
                {
                    Toast.MakeText(this.Activity, ClientResource.ErrorRetrievingData, ToastLength.Long).Show();
                    return;
                }

                // Shown before the request; OnResume hides it again, and SaveImage hides it when
                // it finishes or gets no bitmap.
                this.ImageProgressBar.Visibility = ViewStates.Visible;
                // Asks for an image sized to at most 1000 by 1000; the result goes to SaveImage.
                this._imageRequestHelper.RequestImage(this.SaveImage, new Size(1000, 1000));
            }
            else
            {
                throw new ArgumentException();
            }
        }

        public override void OnResume()
        {
            this.ImageProgressBar.Visibility = ViewStates.Gone;

            base.OnResume();
        }

        /// <summary>
        /// Receives the requested bitmap. Progress bar changes go through Post so they run from the
        /// view's message queue.
        /// </summary>
        private async void SaveImage(Bitmap bitmap)
        {
            // A null bitmap means nothing was picked, so the bar is only hidden, and only while
            // the fragment is alive.
            if (bitmap == null)
            {
                if (this.IsAlive())
                {
                    this.ImageProgressBar.Post(() => this.ImageProgressBar.Visibility = ViewStates.Gone);
                }

                return;
            }

            // Recycle the existing Bitmap to avoid a huge memory leak
            if (this.Image.Drawable != null
                && ((BitmapDrawable)this.Image.Drawable).Bitmap.IsRecycled)
            {
                ((BitmapDrawable)this.Image.Drawable).Bitmap.Recycle();
            }

            // The new bitmap is shown at once, before the file is written and the model updated.
            this._resizedImage = bitmap;
            this.ImageProgressBar.Post(() => this.ImageProgressBar.Visibility = ViewStates.Visible);
            this.Image.SetImageBitmap(this._resizedImage);

            // The bitmap is written to a new temporary file as a JPEG at quality 80, and that path
            // is what the model receives.
            var resizedFilePath = System.IO.Path.GetTempFileName();
            using (var fileStream = new FileStream(resizedFilePath, FileMode.Create))
            {
                await bitmap.CompressAsync(Bitmap.CompressFormat.Jpeg, 80, fileStream);
                fileStream.Flush();
                fileStream.Close();
            }

            // ModelTask.Result does not block here, because the selector that leads to this method
            // is enabled only after the model has loaded.
            await this.ModelTask.Result.UpdateImageAsync(resizedFilePath);

            // The fragment may have been destroyed during the awaits above, so the bar is touched
            // only if it is still alive.
            if (this.IsAlive())
            {
                this.ImageProgressBar.Post(() => this.ImageProgressBar.Visibility = ViewStates.Gone);
            }
        }

        /// <summary>
        /// Uses the backing fields rather than the properties, so no view is looked up during
        /// teardown; the null checks cover views never accessed.
        /// </summary>
        public void OnDestroyViewSpecific()
        {
            this._menu?.Dispose();
            this._chooseImageLayout?.SetOnClickListener(null);
            if (this._jobNameEdit != null)
            {
                this._jobNameEdit.TextChanged -= this.EditOnTextChanged;
                this._jobNameEdit.FocusChange -= this.EditOnFocusChange;
            }

            if (this._notesEdit != null)
            {
                this._notesEdit.TextChanged -= this.EditOnTextChanged;
                this._notesEdit.FocusChange -= this.EditOnFocusChange;
            }

            // Unhooks the machine handler from the current adapter; BindingMachines does the same
            // for adapters it replaces.
            var spinnerAdapter = this._selectMachineSpinner?.DropDownAdapter as DropDownListSimpleAdapter;
            if (spinnerAdapter != null)
            {
                spinnerAdapter.SelectionMade -= this.MachineSpinnerOnSelectionMade;
            }
        }

        /// <summary>
        /// This and the following view properties look up their view on first use and cache it in
        /// the matching field.
        /// </summary>
        public LinearLayout MenuLayoutTop
        {
            get
            {
                return this._menuLayoutTop ?? (this._menuLayoutTop = this.FindViewById<LinearLayout>(Resource.Id.MenuLayoutTop));
            }
        }

        public EditText JobNameEdit
        {
            get
            {
                return this._jobNameEdit ?? (this._jobNameEdit = this.FindViewById<EditText>(Resource.Id.JobNameEdit));
            }
        }

        public DropDownList MaterialSpinner
        {
            get
            {
                return this._materialSpinner ?? (this._materialSpinner = this.FindViewById<DropDownList>(Resource.Id.MaterialSpinner));
            }
        }

        public DropDownList SelectMachineSpinner
        {
            get
            {
                return this._selectMachineSpinner ?? (this._selectMachineSpinner = this.FindViewById<DropDownList>(Resource.Id.SelectMachineSpinner));
            }
        }

        public ImageViewEx Image
        {
            get
            {
                return this._image ?? (this._image = this.FindViewById<ImageViewEx>(Resource.Id.JobImage));
            }
        }

        public ProgressBar ImageProgressBar
        {
            get
            {
                return this._imageProgressBar ?? (this._imageProgressBar = this.FindViewById<ProgressBar>(Resource.Id.ImageProgressBar));
            }
        }

        public SwitchWithDisableReason ShareSwitch
        {
            get
            {
                return this._shareSwitch ?? (this._shareSwitch = this.FindViewById<SwitchWithDisableReason>(Resource.Id.ShareSwitch));
            }
        }

        public ImageView ShareImage
        {
            get
            {
                return this._shareImage ?? (this._shareImage = this.FindViewById<ImageView>(Resource.Id.ShareImage));
            }
        }

        public TextView ShareLabel
        {
            get
            {
                return this._shareLabel ?? (this._shareLabel = this.FindViewById<TextView>(Resource.Id.ShareLabel));
            }
        }

        public LinearLayout ChooseImageLayout
        {
            get
            {
                return this._chooseImageLayout ?? (this._chooseImageLayout = this.FindViewById<LinearLayout>(Resource.Id.ImageSelectorLayout));
            }
        }

        public TextView ChooseImageCaption
        {
            get
            {
                return this._chooseImageCaption ?? (this._chooseImageCaption = this.FindViewById<TextView>(Resource.Id.ChooseImageCaption));
            }
        }

        public ImageViewEx MachineImage
        {
            get
            {
                return this._machineImage ?? (this._machineImage = this.FindViewById<ImageViewEx>(Resource.Id.MachineImage));
            }
        }

        public Android.Support.V7.Widget.GridLayout DetailsLayout
        {
            get
            {
                return this._detailsLayout ?? (this._detailsLayout = this.FindViewById<Android.Support.V7.Widget.GridLayout>(Resource.Id.DetailsLayout));
            }
        }

        public EditText NotesEdit
        {
            get
            {
                return this._notesEdit ?? (this._notesEdit = this.FindViewById<EditText>(Resource.Id.NotesEdit));
            }
        }

        public EditText JobThreadField
        {
            get
            {
                return this._jobThreadField ?? (this._jobThreadField = this.FindViewById<EditText>(Resource.Id.JobThreadField));
            }
        }

        /// <summary>
        /// Handlers are detached while the cached fields still hold the views; clearing the fields
        /// afterwards makes the next view creation look them up again.
        /// </summary>
        public override void OnDestroyView()
        {
            this.OnDestroyViewSpecific();
            this._menuLayoutTop = null;
            this._jobNameEdit = null;
            this._materialSpinner = null;
            this._selectMachineSpinner = null;
            this._image = null;
            this._imageProgressBar = null;
            this._shareSwitch = null;
            this._shareImage = null;
            this._shareLabel = null;
            this._chooseImageLayout = null;
            this._chooseImageCaption = null;
            this._machineImage = null;
            this._detailsLayout = null;
            this._notesEdit = null;
            this._jobThreadField = null;
            base.OnDestroyView();
        }
    }
}
