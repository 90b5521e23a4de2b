/*
 * Shows and edits a user's profile details: first and last name, industry, country, state or
 * region, language and a profile photo. The view-model arrives as a task; once it loads, a binding
 * set links the spinners and the photo to DalViewModel. User input goes back through the
 * text-change handler and OnItemSelected. Picking a photo checks read permission, asks
 * ImageRequestHelper for a bitmap, writes it to a temporary JPEG and runs the upload command.
 * OnDestroyView detaches the name handlers before it clears the cached view references.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContractsInterface.User;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Infrastructure;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using static MiviNor.CommonMobile.Presenters.User.UserSettingsPresenter;
using MiviNor._Stubs;
using FileMode = System.IO.FileMode;
using Bitmap = Android.Graphics.Bitmap;
using MiviNor.Client.Infrastructure.ViewModels.User;

namespace MiviNor.UI.Droid.FinalScreens.UserPreferences
{
    internal class UserPreferencesDetailsFragment 
        : FragmentModelBase<UserAccountAndSecurityViewModel>, 
        AdapterView.IOnItemSelectedListener, View.IOnClickListener
    {
        public UserPreferencesDetailsFragment(Task<UserAccountAndSecurityViewModel> model)
            : base(model)
        {
        }

        /// <summary>
        /// Created in OnInitialViewSetup; OnClick uses it to ask for the image that comes back
        /// through SaveImage.
        /// </summary>
        private ImageRequestHelper _imageRequestHelper;
        /// <summary>
        /// Keeps the last picked bitmap so the UI-thread callback posted in SaveImage can display
        /// it after SaveImage has moved on.
        /// </summary>
        private Bitmap _resizedImage;
        /// <summary>
        /// Set once a photo has been picked on this device, so later ProfilePhoto updates from the
        /// binding no longer replace the local bitmap with a URL image.
        /// </summary>
        private bool _imageSetLocally;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context has to exist before BindingInflate below uses
            // AndroidBindingContext.
            InitBindingContext(inflater);

            return base.AndroidBindingContext.BindingInflate(Resource.Layout.UserPreferencesDetailsLayout, container, false);
        }

        public override void OnInitialViewSetup()
        {
            // Subscribes the name boxes and spinners to this fragment and makes the photo area
            // clickable; OnDestroyViewSpecific removes the two text handlers again.
            _imageRequestHelper = new ImageRequestHelper();

            FirstName.AfterTextChanged += EditBoxOnAfterTextChanged;
            LastName.AfterTextChanged += EditBoxOnAfterTextChanged;

            IndustryValue.OnItemSelectedListener = this;
            CountryValue.OnItemSelectedListener = this;
            StateRegionValue.OnItemSelectedListener = this;
            LanguageValue.OnItemSelectedListener = this;
            
            ChooseImageLayout.SetOnClickListener(this);
            ChooseImageLayout.Clickable = true;
        }

        protected override void OnModelLoadedOnUiThread(UserAccountAndSecurityViewModel model)
        {
            // DataContext is set before the binding set is built so every binding resolves against
            // the loaded model.
            DataContext = model;

            var set = this.CreateBindingSet<UserPreferencesDetailsFragment, UserAccountAndSecurityViewModel>();

            // Bind() with no target binds to the fragment's own properties, so ProfilePhoto and
            // the BindingSelected* setters receive view-model changes.
            set.Bind().For(v => v.ProfilePhoto).To(m => m.DalViewModel.ProfileImageUri);

            set.Bind(IndustryValue).For(x => x.ItemsSource).To(vm => vm.DalViewModel.Industries);
            set.Bind()     .For(x => x.BindingSelectedIndustry).To(vm => vm.DalViewModel.SelectedIndustry);

            set.Bind(CountryValue).For(x => x.ItemsSource).To(vm => vm.DalViewModel.Countries);
            set.Bind()     .For(x => x.BindingSelectedCountry).To(vm => vm.DalViewModel.SelectedCountry);

            set.Bind(StateRegionValue).For(x => x.ItemsSource).To(vm => vm.DalViewModel.States);
            set.Bind()     .For(x => x.BindingSelectedState).To(vm => vm.DalViewModel.SelectedState);
            // The state spinner is enabled or disabled by IsStateChangeAllowed.
            set.Bind(StateRegionValue).For(x => x.Enabled).To(vm => vm.DalViewModel.IsStateChangeAllowed);

            set.Bind(LanguageValue).For(x => x.ItemsSource).To(vm => vm.DalViewModel.Languages);
            set.Bind()     .For(x => x.BindingSelectedLanguage).To(vm => vm.DalViewModel.SelectedLanguage);
            
            set.Apply();
        }
        #region Profile photo
        
        /// <summary>
        /// Acts only as a binding target, so the getter always returns null; the setter updates the
        /// image, caption and progress bar.
        /// </summary>
        public Uri ProfilePhoto
        {
            get { return null; }
            set
            {
                // Once a local bitmap is shown, the image is left as it is, but the caption and
                // progress bar are still updated.
                if (!_imageSetLocally)
                {
                    // A null URI falls back to the bundled default profile image path.
                    ImageHelper.SetUrlDrawable(Image, value?.OriginalString ?? "/Icons/FromDesktop/defaultuserprofileimage.png");    
                }
                
                // Without a photo the caption offers an upload; with one it offers an edit.
                ChooseImageCaption.Text = value == null
                    ? MiviNor.Common.ClientLocalizableResources.Resource.UploadProfilePhoto
                    : MiviNor.Common.ClientLocalizableResources.Resource.EditProfilePhoto;

                // Together with the null-bitmap branch in SaveImage, this is where the spinner
                // started by OnClick is hidden.
                ImageProgressBar.Visibility = ViewStates.Gone;
            }
        }

        private void EditBoxOnAfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            var editBox = (View)sender;

            // Shared by both name boxes; the sender's id decides which model property is written.
            GeneralInformationViewModel viewModel = DataContext.DalViewModel;
            //Set limit to 99 characters for First and Last name (99 because of dunplication of FirstName and LastName on Scan card and Filter properties)

            if (LastName.Text.Length + FirstName.Text.Length >= 94)
            {
                // Once the two names reach 94 characters together, for example 50 and 44, both
                // boxes show the same icon at their right edge.
                var drawable = this.Resources.GetDrawableEx(17301533);
                // SetCompoundDrawables draws with the drawable's own bounds, so they are set to
                // the text size to match the font height.
                drawable.SetBounds(0, 0, (int)FirstName.TextSize, (int)FirstName.TextSize);
                FirstName.SetCompoundDrawables(null, null, drawable, null);
                LastName.SetCompoundDrawables(null, null, drawable, null);
            }
            else
            {
                // Below the threshold, the icon is cleared from both boxes.
                FirstName.SetCompoundDrawables(null, null, null, null);
                LastName.SetCompoundDrawables(null, null, null, null);
            }

            if (editBox.Id == Resource.Id.accountEmailOrSignInField)
            {
                viewModel.FirstName = FirstName.Text;
                // Each box is limited to 99 minus the other name's length. For example, a
                // 30-character first name leaves the last name box 69 characters of new input.
                LastName.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(99 - viewModel.FirstName.Length) });
            }
            else if (editBox.Id == Resource.Id.accountPasswordField)
            {
                viewModel.LastName = LastName.Text;
                FirstName.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(99 - viewModel.LastName.Length) });
            }
        }

        /// <summary>
        /// A one-way binding target: a non-null industry from the model moves the spinner to that
        /// item's adapter position, and null is ignored.
        /// </summary>
        public IIndustryInfo BindingSelectedIndustry
        {
            get { return null; }
            set
            {
                if (value != null) IndustryValue.SetSelection(IndustryValue.Adapter.GetPosition(value));
            }
        }
        public ICountryInfo BindingSelectedCountry
        {
            get { return null; }
            set
            {
                if (value != null) CountryValue.SetSelection(CountryValue.Adapter.GetPosition(value));
            }
        }
        public IStateRegionInfo BindingSelectedState
        {
            get { return null; }
            set
            {
                if (value != null) StateRegionValue.SetSelection(StateRegionValue.Adapter.GetPosition(value));
            }
        }
        public CultureInfo BindingSelectedLanguage
        {
            get { return null; }
            set
            {
                if (value != null) LanguageValue.SetSelection(LanguageValue.Adapter.GetPosition(value));
            }
        }

        /// <summary>
        /// Clicks can only come from the photo area, the single view given this listener.
        /// </summary>
        public async void OnClick(View v)
        {
            if (v.Id == Resource.Id.chooseImageLayout)
            {
                // Without read permission the user gets an error toast and no image is requested.
                if (!await PermissionManager.AssertReadPermission(Activity))
                {
                    Toast.MakeText(Activity, MiviNor.Common.ClientLocalizableResources.Resource.ErrorRetrievingData, ToastLength.Long).Show();
                    return;    
                }

                ImageProgressBar.Visibility = ViewStates.Visible;
                // The progress bar stays visible until SaveImage gets a null bitmap or
                // ProfilePhoto is set again; the requested size is 1000 by 1000.
                _imageRequestHelper.RequestImage(SaveImage, new Size(1000, 1000));
            }
            else
            {
                // Any other view id reaching this listener is rejected with an exception.
                throw new ArgumentException();
            }
        }
        /// <summary>
        /// Callback for ImageRequestHelper. A null bitmap means no image was produced, so only the
        /// progress bar is reset.
        /// </summary>
        private async void SaveImage(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                // The hide is posted only while the fragment is still alive, so a callback
                // arriving after teardown does not touch the view.
                if (IsAlive())
                {
                    ImageProgressBar.Post(()=>
                    {
                        ImageProgressBar.Visibility = ViewStates.Gone;
                    });    
                }
                
                return;
            }

            var imageDrawable = Image.Drawable as BitmapDrawable;

            if (imageDrawable != null && imageDrawable.Bitmap.IsRecycled)
            {
                imageDrawable.Bitmap.Recycle();
            }

            // Both fields are set before the post, so the UI callback sees the new bitmap and
            // later binding updates skip replacing it.
            _resizedImage = bitmap;
            
            _imageSetLocally = true;

            // Posting through the progress bar moves the bitmap display onto the UI thread.
            ImageProgressBar.Post(()=>
                {
                    ImageProgressBar.Visibility = ViewStates.Visible;
                    Image.SetImageBitmap(_resizedImage);
                });

            // The bitmap is saved as a JPEG at quality 80 into a new temporary file, and the
            // stream is closed before the path is handed on.
            var resizedFilePath = System.IO.Path.GetTempFileName();

            using (var fileStream = new FileStream(resizedFilePath, FileMode.Create))
            {
                await bitmap.CompressAsync(Bitmap.CompressFormat.Jpeg, 80, fileStream);
                fileStream.Flush();
                fileStream.Close();
            }
            
            // The upload command is run only after the file is written and its path registered,
            // because the path is passed through FileSaveAsDialogService rather than as a command
            // parameter.
            FileSaveAsDialogService.SetUploadImageFilePath(resizedFilePath);

            DataContext.DalViewModel.UploadProfilePhotoCommand.Execute(null);
        }

        #endregion Profile photo
        /// <summary>
        /// Writes the chosen item back to the model. Each branch checks that the position is valid
        /// and that the list exists, then assigns only when the value differs, so a selection
        /// pushed in by a BindingSelected* setter is not written back.
        /// </summary>
        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            if (parent == IndustryValue && position >= 0 && DataContext.DalViewModel.Industries != null)
            {
                IIndustryInfo selectedValue = DataContext.DalViewModel.Industries[position];
                if (DataContext.DalViewModel.SelectedIndustry != selectedValue)
                {
                    DataContext.DalViewModel.SelectedIndustry = selectedValue;
                }
            }

            if (parent == CountryValue && position >= 0 && DataContext.DalViewModel.Countries != null)
            {
                ICountryInfo selectedValue = DataContext.DalViewModel.Countries[position];
                if (DataContext.DalViewModel.SelectedCountry != selectedValue)
                {
                    DataContext.DalViewModel.SelectedCountry = selectedValue;
                }
            }

            if (parent == StateRegionValue && position >= 0 && DataContext.DalViewModel.States != null)
            {
                IStateRegionInfo selectedValue = DataContext.DalViewModel.States[position];
                if (DataContext.DalViewModel.SelectedState != selectedValue)
                {
                    DataContext.DalViewModel.SelectedState = selectedValue;

                }
            }

            if (parent == LanguageValue && position >= 0 && DataContext.DalViewModel.Languages != null)
            {
                CultureInfo selectedValue = DataContext.DalViewModel.Languages[position];
                if (DataContext.DalViewModel.SelectedLanguage != selectedValue)
                {
                    DataContext.DalViewModel.SelectedLanguage = selectedValue;
                }
            }
        }

        /// <summary>
        /// An empty selection leaves the model unchanged.
        /// </summary>
        public void OnNothingSelected(AdapterView parent)
        {
        }


        #region OnDestroyView
        
        /// <summary>
        /// Runs before the cached fields are cleared, so FirstName and LastName still return the
        /// existing views and the handlers are removed from them.
        /// </summary>
        private void OnDestroyViewSpecific()
        {
            FirstName.AfterTextChanged -= EditBoxOnAfterTextChanged;
            LastName.AfterTextChanged -= EditBoxOnAfterTextChanged;
        }
        
        #endregion OnDestroyView

        #region AndroidDesigner.Outputs

        /// <summary>
        /// Each view is looked up once by id and then cached in its backing field until
        /// OnDestroyView clears it.
        /// </summary>
        public ImageViewEx Image => _image ?? (_image = this.FindViewById<ImageViewEx>(Resource.Id.userProfileImage));
        private ImageViewEx _image;

        public ProgressBar ImageProgressBar => _imageProgressBar ?? (_imageProgressBar = this.FindViewById<ProgressBar>(Resource.Id.progressBar));
        private ProgressBar _imageProgressBar;

        public LinearLayout ChooseImageLayout => _chooseImageLayout ?? (_chooseImageLayout = this.FindViewById<LinearLayout>(Resource.Id.chooseImageLayout));
        private LinearLayout _chooseImageLayout;

        public TextView ChooseImageCaption => _chooseImageCaption ?? (_chooseImageCaption = this.FindViewById<TextView>(Resource.Id.chooseImageCaption));
        private TextView _chooseImageCaption;

        public EditText FirstName => _firstName ?? (_firstName = this.FindViewById<EditText>(Resource.Id.accountEmailOrSignInField));
        private EditText _firstName;

        public EditText LastName => _lastName ?? (_lastName = this.FindViewById<EditText>(Resource.Id.accountPasswordField));
        private EditText _lastName;

        public EditText JobField => _jobField ?? (_jobField = this.FindViewById<EditText>(Resource.Id.jobField));
        private EditText _jobField;

        public EditText CompanyField => _companyField ?? (_companyField = this.FindViewById<EditText>(Resource.Id.companyField));
        private EditText _companyField;

        public MvxSpinner IndustryValue => _industryValue ?? (_industryValue = this.FindViewById<MvxSpinner>(Resource.Id.industryValue));
        private MvxSpinner _industryValue;

        public EditText AddressField => _addressField ?? (_addressField = this.FindViewById<EditText>(Resource.Id.addressField));
        private EditText _addressField;

        public MvxSpinner CountryValue => _countryValue ?? (_countryValue = this.FindViewById<MvxSpinner>(Resource.Id.countryValue));
        private MvxSpinner _countryValue;

        public MvxSpinner StateRegionValue => _stateRegionValue ?? (_stateRegionValue = this.FindViewById<MvxSpinner>(Resource.Id.stateRegionValue));
        private MvxSpinner _stateRegionValue;

        public EditText CityField => _cityField ?? (_cityField = this.FindViewById<EditText>(Resource.Id.cityField));
        private EditText _cityField;

        public EditText ZipField => _zipField ?? (_zipField = this.FindViewById<EditText>(Resource.Id.zipField));
        private EditText _zipField;

        public EditText PhoneField => _phoneField ?? (_phoneField = this.FindViewById<EditText>(Resource.Id.phoneField));
        private EditText _phoneField;

        public EditText FaxField => _faxField ?? (_faxField = this.FindViewById<EditText>(Resource.Id.faxField));
        private EditText _faxField;

        public MvxSpinner LanguageValue => _languageValue ?? (_languageValue = this.FindViewById<MvxSpinner>(Resource.Id.languageValue));
        private MvxSpinner _languageValue;

        #endregion

        /// <summary>
        /// Clearing the caches makes each property look up the new view again if the fragment's
        /// view is recreated.
        /// </summary>
        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();

            _image = null;
            _imageProgressBar = null;
            _chooseImageLayout = null;
            _chooseImageCaption = null;
            _firstName = null;
            _lastName = null;
            _jobField = null;
            _companyField = null;
            _industryValue = null;
            _addressField = null;
            _countryValue = null;
            _stateRegionValue = null;
            _cityField = null;
            _zipField = null;
            _phoneField = null;
            _faxField = null;
            _languageValue = null;

            // The base teardown runs last, after the handlers are detached and the references
            // cleared.
            base.OnDestroyView();
        }
    }
}
