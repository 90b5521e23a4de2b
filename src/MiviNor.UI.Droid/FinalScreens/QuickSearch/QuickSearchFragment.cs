/*
 * Drives the quick search screen: the text box, the search button, two result tabs and the result
 * list. Typing copies the text into the model's SearchString, and the model's property changes
 * flow back into the button state and the box text. A search stores the model's SearchAsync task
 * as LoadingTask. Once that task completes, RefreshSearchResults runs on the UI thread and shows
 * an error, the main or obsolete result set, or a no-results message. The list adapter reads Data
 * through a delegate, so every result change reaches the screen by swapping Data and notifying the
 * adapter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Presenters.QuickSearch;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Droid.Extensions;

namespace MiviNor.UI.Droid.FinalScreens.QuickSearch
{
    public class QuickSearchFragment : FragmentModelBaseTaskbar<QuickSearchMobileViewModel>,
                                                        AdapterView.IOnItemClickListener,
                                                        View.IOnClickListener,
                                                        TextView.IOnEditorActionListener
    {
        /// <summary>
        /// Text colors of InfoText, captured before any red error color is applied, so the
        /// no-results message can restore them.
        /// </summary>
        private ColorStateList _defaultColors;
        
        /// <summary>
        /// Adapter for the list view.
        /// </summary>
        private QuickSearchAdapter _adapter;

        /// <summary>
        /// Assigning null stores the shared empty read-only list instead, so the adapter's Count
        /// and OnItemClick never see null.
        /// </summary>
        private IList<QuickSearchResultItem> Data
        {
            get => _data;

            set => _data = value ?? _emptyData;
        }

        private IList<QuickSearchResultItem> _data = new List<QuickSearchResultItem>();

        private readonly IList<QuickSearchResultItem> _emptyData = new System.Collections.ObjectModel.ReadOnlyCollection<QuickSearchResultItem>(new List<QuickSearchResultItem>());

        // ReSharper disable once InconsistentNaming
        public const string Content = "Content";

        private QuickSearchMobileViewModel _typedModel;

        public QuickSearchFragment(Task<QuickSearchMobileViewModel> model)
            : base(model) { }

        /// <summary>
        /// Sets or clears the binding to the model and hooks or unhooks its
        /// handlers.
        /// </summary>
        private QuickSearchMobileViewModel TypedModel
        {
            // Moves the PropertyChanged handler from the old model to the new one, so at most one
            // model notifies this fragment. Assigning null only unhooks it.
            set
            {
                if (_typedModel != null)
                {
                    _typedModel.PropertyChanged -= TypedModelOnPropertyChanged;
                }
                _typedModel = value;
                if (_typedModel != null)
                {
                    _typedModel.PropertyChanged += TypedModelOnPropertyChanged;
                }
            }

            get
            {
                return _typedModel;
            }
        }

        #region Fragment Override

        /// <summary>
        /// Wires the listeners and shows the empty search state. TextChanged is hooked last, after
        /// the rest of the setup.
        /// </summary>
        public override void OnInitialViewSetup()
        {
            Debug(nameof(OnInitialViewSetup));
            ResultList.OnItemClickListener = this;
            SearchButton.SetOnClickListener(this);
            InputEdit.Hint = Common.ClientLocalizableResources.Resource.QuickSearchText;
            InputEdit.SetOnEditorActionListener(this);

            _defaultColors = InfoText.TextColors;

            HeaderTextMain.Click += HeaderTextOnClick;
            HeaderTextObsolete.Click += HeaderTextOnClick;

            ShowInitialSearchState();

            InputEdit.TextChanged += InputEditOnTextChanged;
        }

        /// <summary>
        /// Selecting a tab checks it, unchecks the other one and shows its result set. Clicks that
        /// arrive before the model is loaded are ignored.
        /// </summary>
        private void HeaderTextOnClick(object sender, System.EventArgs eventArgs)
        {
            if (_typedModel == null) { return; }
            if (sender == HeaderTextMain)
            {
                HeaderTextMain.Checked = true;
                HeaderTextObsolete.Checked = false;
                SwitchToResultSet(_typedModel.Results.Results);
            }
            else if (sender == HeaderTextObsolete)
            {
                HeaderTextMain.Checked = false;
                HeaderTextObsolete.Checked = true;
                SwitchToResultSet(_typedModel.ObsoleteResults.Results);
            }
        }

        /// <summary>
        /// Every edit goes straight to the model, which may raise PropertyChanged and call back
        /// into DisplayModelProperties.
        /// </summary>
        private void InputEditOnTextChanged(object sender, Android.Text.TextChangedEventArgs textChangedEventArgs)
        {
            if (_typedModel == null) { return; }
            _typedModel.SearchString = InputEdit.Text;
        }

        private void DisplayModelProperties()
        {
            SearchButton.Enabled = _typedModel.SearchButtonEnabled;

            // The text is written back only when it differs. Writing it every time would fire
            // TextChanged again, send the same string back to the model and repeat the round trip.
            if (InputEdit.Text != _typedModel.SearchString)
            {
                InputEdit.Text = _typedModel.SearchString;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Debug($"{nameof(OnCreateView)}");
            return inflater.Inflate(Resource.Layout.QuickSearchBody, container, false);
        }

        /// <summary>
        /// When there are obsolete results, the obsolete tab is shown, and the main tab appears
        /// only if main results exist as well. Without obsolete results, the main tab stays visible
        /// but disabled, so it acts as a plain header.
        /// </summary>
        private void UpdateTabVisibility()
        {
            HeaderTextMain.Checked = true;
            if (_typedModel?.IsObsoleteResultsVisible ?? false) // "Obsolete Resources" and "Resources" switcher visibility.
            {
                HeaderTextObsolete.Visibility = ViewStates.Visible; // Show "Obsolete Resources"...
                HeaderTextObsolete.Text = _typedModel.ObsoleteResults.Title; // ...with the right title.
                
                if (_typedModel?.IsResultsVisible ?? false)
                {
                    HeaderTextMain.Enabled = true;
                    HeaderTextMain.Visibility = ViewStates.Visible;
                }
                else
                {
                    HeaderTextMain.Visibility = ViewStates.Gone;
                }
            }
            else // "Obsolete Resources" and "Resources" switcher visibility.
            {
                HeaderTextObsolete.Visibility = ViewStates.Gone; // Hide "Obsolete Resources".

                HeaderTextMain.Enabled = false;
                HeaderTextMain.Visibility = ViewStates.Visible; // Show "Resources".
            }
        }

        /// <summary>
        /// Returns the tabs to a single checked main tab with the generic result label. It is used
        /// both at the start and before every search.
        /// </summary>
        private void ResetTabVisibility()
        {
            HeaderTextMain.Text = Common.ClientLocalizableResources.Resource.Result;
            HeaderTextMain.Checked = true;
            HeaderTextMain.Visibility = ViewStates.Visible;
            HeaderTextObsolete.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Runs once the model task resolves. It binds the model, creates the adapter over Data and
        /// brings the screen in line with the model's state. A non-empty SearchString shows the
        /// existing results. If a search is still running, the UI is put into its loading state and
        /// the refresh is chained to that task.
        /// </summary>
        protected override void OnModelLoadedOnUiThread(QuickSearchMobileViewModel model)
        {
            Debug(nameof(OnModelLoadedOnUiThread));

            TypedModel = model;

            HeaderTextMain.Text = model.Results.Title;
            InfoText.Text = model.NoResultsString;

            _adapter = new QuickSearchAdapter(Activity, () => Data);
            ResultList.Adapter = _adapter;
            
            DisplayModelProperties();

            if (!string.IsNullOrWhiteSpace(model.SearchString))
            {
                RefreshSearchResults();
            }
            else
            {
                ShowInitialSearchState();
            }
            if (model.LoadingTask != null && model.LoadingTask.Status == TaskStatus.Running)
            {
                ResetUiBeforeExecutingSearch();
                model.LoadingTask.ContinueWith(AfterAsyncSearchFinished);
            }
        }

        /// <summary>
        /// An ExceptionMessageViewModel asks for OnModelLoadedOnUiThread to run afterwards, so
        /// RefreshSearchResults shows its Message in the screen's own info area. Any other message
        /// goes to the base handling.
        /// </summary>
        protected override void OnExceptionMessage(object exceptionMessage, out bool callOnModelLoadedOnUiThreadAfterwards)
        {
            if (exceptionMessage is ExceptionMessageViewModel validationMessage)
            {
                callOnModelLoadedOnUiThreadAfterwards = true;
            }
            else
            {
                base.OnExceptionMessage(exceptionMessage, out callOnModelLoadedOnUiThreadAfterwards);
            }
        }

        /// <summary>
        /// Hides the list and the progress bar, disables search and puts the prompt in InfoText,
        /// leaving focus in the input box.
        /// </summary>
        private void ShowInitialSearchState()
        {
            Debug(nameof(ShowInitialSearchState));

            SearchButton.Enabled = false;
            QuickSearchResultListLayout.Visibility = ViewStates.Gone;
            ProgressBar.Visibility = ViewStates.Gone;
            ResetTabVisibility();
            InfoText.Text = Common.ClientLocalizableResources.Resource.QuickSearchPrompt;
            InputEdit.RequestFocus();
        }

        /// <summary>
        /// Model events may arrive after the view is gone, and IsAlive stops them from touching
        /// views at that point.
        /// </summary>
        private void TypedModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!IsAlive()) { return; }
            DisplayModelProperties();
        }

        /// <summary>
        /// The box text goes to the model first so that SearchButtonEnabled reflects it. If the
        /// model disables search for that text, nothing else happens. Otherwise the keyboard is
        /// hidden and focus is dropped before searching.
        /// </summary>
        private void SearchClick()
        {
            var text = InputEdit.Text;
            if (_typedModel == null) { return; }
            _typedModel.SearchString = text;
            if (!_typedModel.SearchButtonEnabled) { return; }

            var manager = Activity.GetSystemService(Context.InputMethodService) as InputMethodManager;
            manager?.HideSoftInputFromWindow(InputEdit.WindowToken, 0);
            InputEdit.ClearFocus();

            Search();
        }

        private void Search()
        {
            ResetUiBeforeExecutingSearch();
            // The continuation runs off the UI thread; AfterAsyncSearchFinished moves the UI work
            // back onto it.
            // Kept as the model's LoadingTask, which AfterAsyncSearchFinished and RefreshSearchResults read.
            (_typedModel.LoadingTask = _typedModel.SearchAsync()).ContinueWith(AfterAsyncSearchFinished);
        }

        /// <summary>
        /// Puts the screen into its loading state and empties the list by setting Data to the empty
        /// list, so no stale rows show while the search runs.
        /// </summary>
        private void ResetUiBeforeExecutingSearch()
        {
            InfoFrame.Visibility = ViewStates.Gone;
            QuickSearchResultListLayout.Visibility = ViewStates.Gone;
            ProgressBar.Visibility = ViewStates.Visible;
            ResetTabVisibility();
            ResultList.SmoothScrollToPosition(0);
            Data = null;
            _adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Checks the model's current LoadingTask rather than t. If a newer search has replaced it
        /// and is still running, this older continuation does nothing, and the newer one refreshes
        /// the screen when it completes.
        /// </summary>
        private void AfterAsyncSearchFinished(Task t)
        {
            if (_typedModel?.LoadingTask?.IsCompleted == true)
            {
                Activity.RunOnUiThread(RefreshSearchResults);
            }
        }

        private void RefreshSearchResults()
        {
            // Does nothing while a search is running; the AfterAsyncSearchFinished call made on
            // completion refreshes the screen.
            if (_typedModel.LoadingTask != null && !_typedModel.LoadingTask.IsCompleted) { return; }
            ProgressBar.Visibility = ViewStates.Gone;
            
            var results = _typedModel.Results;
            HeaderTextMain.Text = results.Title;

            // The checks run in a fixed order: a validation message wins, then the main or
            // obsolete results, and otherwise the no-results text. Tab visibility is updated in
            // every case.
            if (_typedModel.ExceptionMessage is ExceptionMessageViewModel validationResult)
            {
                InfoText.Text = validationResult.Message;
                // Errors use 18sp in red. The no-results branch puts back 14sp and the captured
                // default colors, since both branches share InfoText.
                InfoText.SetTextSize(ComplexUnitType.Sp, 18);
                InfoText.SetTextColor(Color.Red);
                InfoFrame.Visibility = ViewStates.Visible;
            }
            else if (_typedModel.IsResultsAndSwitcherVisible)
            {
                InfoFrame.Visibility = ViewStates.Gone;
                if (_typedModel.IsResultsVisible)
                {
                    // Main results are preferred, and obsolete ones are shown only when there are
                    // no main results to show.
                    SwitchToResultSet(results.Results);
                }
                else
                {
                    SwitchToResultSet(_typedModel.ObsoleteResults.Results);
                }
            }
            else
            {
                InfoText.Text = _typedModel.NoResultsString;
                InfoText.SetTextSize(ComplexUnitType.Sp, 14);
                InfoText.SetTextColor(_defaultColors);
                InfoFrame.Visibility = ViewStates.Visible;
            }
            UpdateTabVisibility();
        }

        /// <summary>
        /// The checked tab is found by reference equality against the model's two lists, so passing
        /// any other list leaves both tabs unchecked.
        /// </summary>
        private void SwitchToResultSet(List<QuickSearchResultItem> results)
        {
            QuickSearchResultListLayout.Visibility = ViewStates.Visible;
            Data = results;
            _adapter.NotifyDataSetChanged();
            ResultList.SetSelection(0);

            HeaderTextMain.Checked = (results == _typedModel.Results.Results);
            HeaderTextObsolete.Checked = (results == _typedModel.ObsoleteResults.Results);
        }

        /// <summary>
        /// Clicks beyond the current Data are ignored, for example a click after Data was reset to
        /// the empty list.
        /// </summary>
        public void OnItemClick(AdapterView parent, View view, int position, long id)
        { 
            if (Data.Count > position)
            {
                Data[position].Click();
            }
        }

        #endregion Fragment Override

        #region View.IOnClickListener

        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.quickSearchButton)
            {
                SearchClick();
            }
        }

        #endregion View.IOnClickListener

        /// <summary>
        /// Detaches the fragment from its model so that model's PropertyChanged no longer reaches
        /// DisplayModelProperties.
        /// </summary>
        public virtual void UnbindEvents()
        {
            if (TypedModel != null)
            {
                TypedModel.PropertyChanged -= TypedModelOnPropertyChanged;
                TypedModel = null;
            }
        }

        private void OnDestroyViewSpecific()
        {
            if (TypedModel != null)
            {
                TypedModel.PropertyChanged -= TypedModelOnPropertyChanged;
                TypedModel = null;
            }
        }

        /// <summary>
        /// The Search, Go and Done actions and an Enter key press all start a search, and returning
        /// true consumes the event. With Shift held, nothing happens and false lets the view handle
        /// the key. A null event counts as Shift not pressed.
        /// </summary>
        public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
        {
            if (v.Id == Resource.Id.quickSearchText
                && (actionId == ImeAction.Search
                    || actionId == ImeAction.Go
                    || actionId == ImeAction.Done
                    || (e != null
                        && e.Action == KeyEventActions.Down
                        && e.KeyCode == Keycode.Enter)
                   )
               )
            {
                if (e == null || !e.IsShiftPressed)
                {
                    SearchClick();
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Each view property looks its view up once and caches it. OnDestroyView clears these
        /// caches so a recreated view is looked up afresh instead of reusing a detached one.
        /// </summary>
        public LinearLayout QuickSearchMainLayout => _quickSearchMainLayout ?? (_quickSearchMainLayout = this.FindViewById<LinearLayout>(Resource.Id.quickSearchMainLayout));
        private LinearLayout _quickSearchMainLayout = null;

        public LinearLayout TopFrame => _topFrame ?? (_topFrame = this.FindViewById<LinearLayout>(Resource.Id.topFrame));
        private LinearLayout _topFrame = null;

        public EditText InputEdit => _inputEdit ?? (_inputEdit = this.FindViewById<EditText>(Resource.Id.quickSearchText));
        private EditText _inputEdit = null;

        public ImageButton SearchButton => _searchButton ?? (_searchButton = this.FindViewById<ImageButton>(Resource.Id.quickSearchButton));
        private ImageButton _searchButton = null;

        public CheckedTextView HeaderTextMain => _headerTextMain ?? (_headerTextMain = this.FindViewById<CheckedTextView>(Resource.Id.quickSearchHeaderTextMain));
        private CheckedTextView _headerTextMain = null;

        public CheckedTextView HeaderTextObsolete => _headerTextObsolete ?? (_headerTextObsolete = this.FindViewById<CheckedTextView>(Resource.Id.quickSearchHeaderTextObsolete));
        private CheckedTextView _headerTextObsolete = null;

        public LinearLayout QuickSearchResultListLayout => _quickSearchResultListLayout ?? (_quickSearchResultListLayout = this.FindViewById<LinearLayout>(Resource.Id.quickSearchResultListLayout));
        private LinearLayout _quickSearchResultListLayout = null;

        public ListView ResultList => _resultList ?? (_resultList = this.FindViewById<ListView>(Resource.Id.quickSearchResultList));
        private ListView _resultList = null;

        public LinearLayout ProgressBar => _progressBar ?? (_progressBar = this.FindViewById<LinearLayout>(Resource.Id.progressBar));
        private LinearLayout _progressBar = null;

        public LinearLayout InfoFrame => _infoFrame ?? (_infoFrame = this.FindViewById<LinearLayout>(Resource.Id.quickSearchInfoFrame));
        private LinearLayout _infoFrame = null;

        public TextView InfoText => _infoText ?? (_infoText = this.FindViewById<TextView>(Resource.Id.quickSearchInfoText));
        private TextView _infoText = null;

        /// <summary>
        /// Unbinds the model first, then drops every cached view before the base teardown.
        /// </summary>
        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();
            _quickSearchMainLayout = null;
            _topFrame = null;
            _inputEdit = null;
            _searchButton = null;
            _headerTextMain = null;
            _headerTextObsolete = null;
            _quickSearchResultListLayout = null;
            _resultList = null;
            _progressBar = null;
            _infoFrame = null;
            _infoText = null;
            base.OnDestroyView();
        }
    }
}
