/*
 * Shows a shopping cart order either as a dialog built in OnCreateDialog or as an inline view from
 * OnCreateView, both inflating the same layout. The screen starts with its main layout hidden
 * while the model task loads. OnModelLoadedOnUiThread then binds the ShoppingCartModel to the
 * widgets with an MvvmCross binding set and makes the layout visible again. Most public Binding*
 * and list properties are write-only binding targets: their getters return placeholders, and their
 * setters push model changes into spinners, spreadsheets, labels and message panels. User choices
 * in the view switch and the two spinners flow back through event handlers that write into the
 * model's OrderDetails. Each view is found lazily and cached in a backing field, and OnDestroyView
 * clears those fields so the next view is looked up fresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.CommonMobile;
using static MiviNor.CommonMobile.Bootstrapper;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations;
using MiviNor.MobilePresenters.Models;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.ECommerce;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using Object = Java.Lang.Object;
using String = System.String;
using View = Android.Views.View;
using Switch = MiviNor.UI.Droid.Infrastructure.Switch;
using FindView = MiviNor.Enumerations.Constants.FindView;
using ShoppingCartModel = MiviNor.MobilePresenters.Presenters.ECommerce.ShoppingCartPresenter.Model;

namespace MiviNor.UI.Droid.FinalScreens.ECommerce
{
    /// <summary>
    /// Fragment over a ShoppingCartModel that arrives as a Task; the base class exposes that task
    /// as ModelTask and the loaded model as DataContext once binding starts.
    /// </summary>
    internal class ShoppingCartFragment : FragmentModelBase<ShoppingCartModel>
    {
        /// <summary>
        /// Handles returned by MenuHelper.CreateMenu for the three menus; they are disposed in
        /// OnDestroyViewSpecific.
        /// </summary>
        private IDisposable _menuHelper;
        private IDisposable _menuHelperRight;
        private IDisposable _menuHelperTop;
        /// <summary>
        /// Open shipping options dialog, or null. The dialog's close callback resets it, and
        /// BindingShippingEmailInvalid checks it so it does not open a second copy.
        /// </summary>
        private ShippingOptionsDialog _shippingOptionsDialog;
        /// <summary>
        /// Holds a selected recipient that arrived before the recipient list existed; the
        /// Recipients setter later turns it into the adapter's starting index.
        /// </summary>
        private RecipientInfoViewModel _staggeredSelectedRecipient;
        /// <summary>
        /// Same role as _staggeredSelectedRecipient, but for the shipping address list and
        /// selection.
        /// </summary>
        private ShippingAddressViewModel _staggeredSelectedAddress;
        /// <summary>
        /// Text colors saved before a label is turned red, so they can be restored when the error
        /// clears; the sold-to and ship-to labels share this one field.
        /// </summary>
        private Android.Content.Res.ColorStateList _defaultTextColors;
        /// <summary>
        /// Backing fields for the lazy view properties further down; each is filled on first access
        /// and reset to null in OnDestroyView.
        /// </summary>
        private LinearLayout _mainLayout;
        private LinearLayout _nameLayoutTop;
        private SnappingScrollView _scrollFrame;
        private FlowLayout _menuLayoutTop;
        private Switch _viewSwitchTop;
        private LinearLayout _topLayout;
        private TextView _documentNumber;
        private FrameLayout _spreadSheetFrame;
        private SpreadSheetView _spreadSheetLayoutOrigin;
        private SpreadSheetView _spreadSheetLayoutItems;
        private GridLayout _bottomGrid;
        private TextView _noItemsMessage;
        private ScrollView _menubarWarningLayout;
        private GridLayout _soldToShipToLayout;
        private TextView _purchaseOrder;
        private EditText _purchaseOrderEdit;
        private EditText _customerContactEdit;
        private DropDownList _soldToAccountSpinner;
        private TextView _soldToAccountValueLabel;
        private Button _findCustomer;
        private DropDownList _shipToAddressSpinner;
        private TextView _shipToAddressValueLabel;
        private TextView _descriptionTitle;
        private EditText _descriptionEdit;
        private LinearLayout _shippingOptionsLayout;
        private Button _shippingOptionsButton;
        private TextView _totalPriceValue;
        private TextView _paymentTermsValue;
        private ScrollView _inlineWarningLayout;
        private GridLayout _confirmModeTable;
        private FlowLayout _menuLayout;
        private FlowLayout _rightMenuLayout;
        private FrameLayout _bottomOverlay;
        private ImageView _bottomArrow;
        private FrameLayout _topOverlay;
        private ImageView _topArrow;
        private FrameLayout _progressBar;
        private TextView _loadingMessage;

        /// <summary>
        /// Unless the fragment is shown as a popup, announces a new screen to the hub with a task
        /// that projects the loaded model to IModel.
        /// </summary>
        public ShoppingCartFragment(Task<ShoppingCartModel> model, bool isPopup = false) : base(model)
        {
            if (!isPopup)
            {
                EventAggregator.Hub.Publish(new NewScreenPushedEvent(this, 
                    model.ContinueWithSynchronously(x => (IModel)x.Result)));
            }
        }

        /// <summary>
        /// First child of whichever warning scroll view OnResume picks. Error and warning messages
        /// are inflated into it, and while it is null BindingMessages ignores messages.
        /// </summary>
        private LinearLayout ErrorMessageLayout { get; set; }


        /// <summary>
        /// Builds an AlertDialog around the inflated cart layout and records that layout in
        /// DialogView, which makes OnCreateView return null afterwards.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Paired with the null branch of OnModelLoadedOnUiThread, which dismisses the dialog
            // when no model is available.
            RaiseModelLoadedOnNull = true;

            Debug("OnCreateDialog");

            var builder = new AlertDialog.Builder(Activity);

            // The binding context has to exist before BindingInflate below can use it.
            InitBindingContext(Activity.LayoutInflater);

            var layout = AndroidBindingContext.BindingInflate(Resource.Layout.ShoppingCart, null);

            builder.SetView(layout);

            // Only tall devices get a dialog title; OnModelLoadedOnUiThread later replaces it with
            // the model's window title under the same condition.
            if (ViewHelper.IsDeviceTall)
            {
                builder.SetTitle(Resource.SubmittedOrder);
            }

            // The empty handler still adds an OK button; AlertDialog closes itself when that
            // button is pressed.
            builder.SetPositiveButton(Resource.OK, (o, arg) =>
            {
            });

            var result = builder.Create();

            DialogView = layout;

            return result;

        }

        /// <summary>
        /// In dialog mode there is no container for an exception message, so the dialog is
        /// dismissed and null is returned; otherwise the base class provides the container.
        /// </summary>
        protected override ViewGroup GetExceptionContainer(object exceptionMessage)
        {
            if (ShowsDialog)
            {
                Dismiss();
                return null;
            }

            return base.GetExceptionContainer(exceptionMessage);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Debug("OnCreateView");

            // if the view was already created for dialog mode, we onlry
            // needed to get it created above
            if (DialogView != null)
            {
                // Returning null keeps the dialog's own content view, which OnCreateDialog already
                // inflated and bound.
                return null;
            }

            // Inline mode sets up the binding context here, because OnCreateDialog did not run.
            InitBindingContext(inflater);

            return AndroidBindingContext.BindingInflate(Resource.Layout.ShoppingCart, null);
        }

        public override void OnResume()
        {
            base.OnResume();

            var metrics = Activity.Resources.DisplayMetrics;

            if (ShowsDialog)
            {

                // Sizes the dialog to 90% of the screen in each direction, multiplying before
                // dividing so integer math keeps precision; for example, 1080x1920 pixels gives
                // 97200/100 = 972 by 172800/100 = 1728.
                Dialog.Window.SetLayout(
                    metrics.WidthPixels*90/100,
                    metrics.HeightPixels*90/100);

                SetContentViewsToMatchParent();
            }

            // Resolved only once per view: tall devices show messages in the inline warning area,
            // others in the menu bar area. The cast expects the first child of that ScrollView to
            // be a LinearLayout. OnDestroyViewSpecific clears it so a recreated view resolves it
            // again.
            if (ErrorMessageLayout == null)
            {
                ErrorMessageLayout =
                    (LinearLayout)
                        ((ViewGroup)
                            (ViewHelper.IsDeviceTall ? InlineWarningLayout : MenubarWarningLayout)).GetChildAt(0);
            }
        }

        public override void OnInitialViewSetup()
        {
            ViewHelper.FixOneDpPadding(SpreadSheetFrame);


            // Kept hidden until OnModelLoadedOnUiThread has applied the bindings, so half-filled
            // fields are not shown.
            MainLayout.Visibility = ViewStates.Gone;

            // Shows the loading state for ModelTask through the workflow aggregator, using the
            // shopping cart loading text.
            Bootstrapper.Container.Resolve<IWorkflowAggregator>()
                        .StartLoading(ModelTask, Resource.LoadingShoppingCart);

            DocumentNumber.Text = Resource.DocumentNumber;


            // Splits the empty-cart message into three parts; the middle part, with a space on
            // each side, is the clickable span that calls AddToolsToShoppingCart on the loaded
            // model.
            ViewHelper.SetTextWithAClickableSpan(NoItemsMessage,
                Resource.AddItemsToShoppingCartPart1, 
                " " + Resource.AddItemsToShoppingCartPart2 + " ",
                Resource.AddItemsToShoppingCartPart3,
                v => ModelTask.Result.AddToolsToShoppingCart());

            DescriptionTitle.Text = Resource.Description + Resource.Colon;

            // Removing the handler before adding it keeps a repeated setup from attaching it
            // twice, which would open two dialogs per click.
            ShippingOptionsButton.Click -= ShippingOptionsButtonClick;


            ShippingOptionsButton.Click += ShippingOptionsButtonClick;

            // Stays hidden here; OnModelLoadedOnUiThread shows it only when the order parameters
            // are visible and the user is logged in to e-commerce.
            ShippingOptionsButton.Visibility = ViewStates.Gone;

            NoItemsMessage.Visibility = ViewStates.Gone;

            // These three handlers carry user choices back into OrderDetails: the switch sets
            // ViewType, and the spinners set the selected recipient and shipping address.
            ViewSwitchTop.LeftCheckedChanged += ViewSwitchOnLeftCheckedChanged;
            SoldToAccountSpinner.ItemSelected += RecipientSpinnerOnItemSelected;
            ShipToAddressSpinner.ItemSelected += ShippingAddressSpinnerOnItemSelected;

            // The overlays with arrows appear only while more content lies below or above, and
            // tapping an arrow scrolls the frame one step in that direction.
            ScrollFrame.ScrollableDownChanged += (s, e) =>
            {
                BottomOverlay.Visibility = (ScrollFrame.ScrollableDown) ? ViewStates.Visible : ViewStates.Gone;
            };
            ScrollFrame.ScrollableUpChanged += (s, e) =>
            {
                TopOverlay.Visibility = ScrollFrame.ScrollableUp ? ViewStates.Visible : ViewStates.Gone;
            };
            TopArrow.Click += (s, e) =>
            {
                ScrollFrame.ScrollUp();
            };
            BottomArrow.Click += (s, e) =>
            {
                ScrollFrame.ScrollDown();
            };

            // These sections are passed to ScrollFrame.ProcessView; the shipping options section
            // is included only on narrow devices.
            ScrollFrame.ProcessView(SoldToShipToLayout);

            if (ViewHelper.IsDeviceNarrow)
            {
                ScrollFrame.ProcessView(ShippingOptionsLayout);
            }

            ScrollFrame.ProcessView(SpreadSheetFrame);

            // The purchase order label gets a trailing star, colored by ColorizeStar, to mark the
            // field as required.
            PurchaseOrder.SetText(ViewHelper.ColorizeStar(Resource.PurchaseOrder + " *"), TextView.BufferType.Spannable);
        }

        protected override void OnModelLoadedOnUiThread(ShoppingCartModel model)
        {
            // A null model ends setup early: a dialog is dismissed, and an inline view keeps its
            // main layout hidden.
            if (model == null)
            {
                // might be null becasue we were unable to load from our first source, 
                // and the user cancelled an alert
                if (ShowsDialog)
                {
                    Dialog.Dismiss();
                }

                // if we have no model, we shouldn't have any UI steps
                return;
            }

            if (ShowsDialog && ViewHelper.IsDeviceTall)
            {
                // only do tihs for the dialog folksEM
                Dialog.SetTitle(model.WindowTitle);
            }

            // The BindingIsBusy setter hides the soft keyboard when given true, so any open
            // keyboard is closed before the bindings run.
            BindingIsBusy = true;

            DataContext = model;


            // Bindings are only declared on this set; none of them take effect until Apply is
            // called near the end of this method.
            var bindingSet = this.CreateBindingSet<ShoppingCartFragment, ShoppingCartModel>();

            bindingSet.Bind().For(v => v.BindingPayeeOrderId).To(m => m.OrderDetails.PayeeOrderId);

            // Both spreadsheets use variable row heights. The origin grid stretches column 4 and
            // the items grid column 2.
            SpreadSheetLayoutOrigin.FixedRowHeight = false;
            SpreadSheetLayoutOrigin.StretchColumn = 4;

            SpreadSheetLayoutItems.FixedRowHeight = false;
            SpreadSheetLayoutItems.StretchColumn = 2;

            bindingSet.Bind().For(f => f.BindingMessages).To(m => m.Messages);
            bindingSet.Bind().For(f => f.BindingIsBusy).To(m => m.SpreadSheetIsBusy);
            // The progress overlay and the busy flag follow the same SpreadSheetIsBusy value, so
            // the keyboard is hidden whenever the overlay appears.
            bindingSet.Bind(ProgressBar).For("Visible").To(m => m.SpreadSheetIsBusy);
            bindingSet.Bind(LoadingMessage).To(m=>m.OrderDetails.WaitMessage);
            bindingSet.Bind().For(f => f.BindingShippingEmailInvalid).To(m => m.OrderDetails.IsConfirmationEmailInvalid);

            // Binding ViewType drives the switch position and decides which spreadsheet is
            // visible, through the BindingViewType setter.
            bindingSet.Bind().For(f => f.BindingViewType).To(m => m.OrderDetails.ViewType);

            bindingSet.Bind().For(f => f.BindingSpreadSheet).To(m => m.SpreadSheet);
            bindingSet.Bind().For(f => f.BindingSpreadSheetItems).To(m => m.SpreadSheetItems);

            if (model.OrderDetails.IsOrderParametersVisible)
            {
                // The description can be edited in confirm mode or while the order is editable. In
                // confirm mode it is restyled to look like plain text, with its padding removed.
                DescriptionEdit.Enabled = model.OrderDetails.IsConfirmMode || model.OrderDetails.IsEditable;

                if (model.OrderDetails.IsConfirmMode)
                {
                    ViewHelper.StyleViewToMimicTextView(DescriptionEdit);
                    DescriptionEdit.SetPadding(0,0,0,0);
                }

                bindingSet.Bind(DescriptionEdit).To(m => m.OrderDetails.Description);
                bindingSet.Bind(PurchaseOrderEdit).To(m => m.OrderDetails.PurchaseOrder);
                bindingSet.Bind(CustomerContactEdit).To(m => m.OrderDetails.CustomerContact);

                bindingSet.Bind(TotalPriceValue).To(m => m.OrderDetails.OrderTotalNetPrice);
                bindingSet.Bind(PaymentTermsValue).To(m => m.OrderDetails.PaymentTerms);

                // In edit mode the sold-to and ship-to choices are spinners whose list and enabled
                // state follow the model. The value labels are hidden here and reappear only to
                // show an "invalid" message.
                if (model.OrderDetails.IsEditMode)
                {
                    bindingSet.Bind(PurchaseOrderEdit).For(v => v.Enabled).To(m => m.OrderDetails.IsEditable);
                    bindingSet.Bind(CustomerContactEdit).For(v => v.Enabled).To(m => m.OrderDetails.IsEditable);
                    bindingSet.Bind(DescriptionEdit).For(v => v.Enabled).To(m => m.OrderDetails.IsEditable);
                    // The list binding is declared before the selection binding, so a selection
                    // that arrives before the list is stashed by the SelectedRecipient setter and
                    // applied by the Recipients setter.
                    bindingSet.Bind().For(v => v.Recipients).To(m => m.OrderDetails.Recipients);
                    bindingSet.Bind(SoldToAccountSpinner).For(v => v.Enabled).To(m => m.OrderDetails.IsEnabled);
                    // One-way, so the binding never writes back; user picks reach the model
                    // through RecipientSpinnerOnItemSelected instead.
                    bindingSet.Bind().For(v => v.SelectedRecipient).To(m => m.OrderDetails.SelectedRecipient).OneWay();
                    SoldToAccountValueLabel.Visibility = ViewStates.Gone;

                    bindingSet.Bind(this).For(f => f.BindingInvalidAccount).To(m => m.OrderDetails.IsSoldToAccountInvalid);

                    bindingSet.Bind().For(v => v.ShippingAddresses).To(m => m.OrderDetails.ShippingAddresses);
                    bindingSet.Bind(ShipToAddressSpinner).For(v => v.Enabled).To(m => m.OrderDetails.IsEnabled);
                    bindingSet.Bind().For(v => v.SelectedShippingAddress).To(m => m.OrderDetails.SelectedShippingAddress);
                    ShipToAddressValueLabel.Visibility = ViewStates.Gone;

                    bindingSet.Bind(this).For(f => f.BindingInvalidAddress).To(m => m.OrderDetails.IsShipToAddressInvalid);
                }
                else
                {
                    // In read-only modes the edit fields are made to look like text, the labels
                    // show the chosen recipient and address through their string form, and the
                    // spinners are hidden.
                    ViewHelper.StyleViewToMimicTextView(PurchaseOrderEdit);
                    ViewHelper.StyleViewToMimicTextView(CustomerContactEdit);

                    PurchaseOrderEdit.SetPadding(0, 0, 0, 0);
                    CustomerContactEdit.SetPadding(0, 0, 0, 0);
                    bindingSet.Bind(SoldToAccountValueLabel).For(v => v.Text).To(m => m.OrderDetails.SelectedRecipient);
                    bindingSet.Bind(ShipToAddressValueLabel).For(v => v.Text).To(m => m.OrderDetails.SelectedShippingAddress);
                    ShipToAddressSpinner.Visibility = ViewStates.Gone;
                    SoldToAccountSpinner.Visibility = ViewStates.Gone;
                }
                ShippingOptionsButton.Visibility = model.OrderDetails.IsUserLoggedToECommerce ? ViewStates.Visible : ViewStates.Gone;
            }

            if (model.OrderDetails.IsOrderCommandsVisible)
            {
                // Builds the bottom, right and top-left menus from the model; the right menu is
                // the only one created with the true flag.
                _menuHelper = MenuHelper.CreateMenu(MenuLayout, model.Menu, false);
                _menuHelperRight = MenuHelper.CreateMenu(RightMenuLayout, model.RightMenu, true);
                _menuHelperTop = MenuHelper.CreateMenu(MenuLayoutTop, model.LeftTopMenu, false);
            }

            // The main layout is shown only after Apply, so the first visible frame already holds
            // bound values.
            bindingSet.Apply();

            // enable all the stuff that's hidden in the AXML
            MainLayout.Visibility = ViewStates.Visible;

        }

        #region Bindings
        /// <summary>
        /// Write-only target: the getter returns null. The setter applies the new model only while
        /// the origin view is active and the model actually changed; while the items view is shown,
        /// updates are skipped until BindingViewType reapplies DataContext.SpreadSheet.
        /// </summary>
        public SpreadSheetModel BindingSpreadSheet
        {
            get { return null; }
            set
            {
                if (DataContext.OrderDetails.ViewType == FindView.SpreadSheetOrigin &&
                    SpreadSheetLayoutOrigin.Model != value)
                {
                    SpreadSheetLayoutOrigin.Model = value;
                }
            }
        }

        /// <summary>
        /// Mirror of BindingSpreadSheet for the items grid, active only while ViewType is
        /// SpreadSheetItems.
        /// </summary>
        public SpreadSheetModel BindingSpreadSheetItems
        {
            get { return null; }
            set
            {
                if (DataContext.OrderDetails.ViewType == FindView.SpreadSheetItems &&
                    SpreadSheetLayoutItems.Model != value)
                {
                    SpreadSheetLayoutItems.Model = value;
                }
            }
        }

        /// <summary>
        /// The getter returns a placeholder. For SpreadSheetOrigin the setter checks the left side
        /// of the switch, shows the origin grid, hides the items grid and reloads the origin model;
        /// any other value, including InitialSearch, shows the items grid and reloads its model. If
        /// setting LeftChecked raises LeftCheckedChanged, the handler finds ViewType already equal
        /// and writes nothing.
        /// </summary>
        public FindView BindingViewType
        {
            get { return FindView.InitialSearch; }
            set { 
                var showSpreadSheet = value == FindView.SpreadSheetOrigin;
                ViewSwitchTop.LeftChecked = showSpreadSheet;
                SpreadSheetLayoutOrigin.Visibility = showSpreadSheet ? ViewStates.Visible : ViewStates.Gone;
                SpreadSheetLayoutItems.Visibility = showSpreadSheet ? ViewStates.Gone : ViewStates.Visible;

                if (showSpreadSheet)
                {
                    BindingSpreadSheet = DataContext.SpreadSheet;
                }
                else
                {
                    BindingSpreadSheetItems = DataContext.SpreadSheetItems;
                }
            }
        }

        /// <summary>
        /// Converts the switch position back to a view type: left checked means SpreadSheetOrigin,
        /// otherwise SpreadSheetItems.
        /// </summary>
        private FindView ViewSwitchValue
        {
            get
            {
                return ViewSwitchTop.LeftChecked ? FindView.SpreadSheetOrigin : FindView.SpreadSheetItems;
            }
        }

        /// <summary>
        /// Writes only when the model's view type differs, which prevents a loop with
        /// BindingViewType. It then scrolls to the top, so the newly shown grid starts at its first
        /// row.
        /// </summary>
        private void ViewSwitchOnLeftCheckedChanged(object sender, EventArgs e)
        {
            if (DataContext != null && DataContext.OrderDetails.ViewType != ViewSwitchValue)
            {
                DataContext.OrderDetails.ViewType = ViewSwitchValue;
                ScrollFrame.ScrollUp();
            }
        }

        private void ShippingOptionsButtonClick(object sender, EventArgs e)
        {
            // The callback clears the field when the dialog closes, so a later invalid-email
            // signal can open it again.
            _shippingOptionsDialog = new ShippingOptionsDialog(ModelTask.Result.OrderDetails,
                () => _shippingOptionsDialog = null);

            _shippingOptionsDialog.Show(Activity.SupportFragmentManager, null);
        }

        /// <summary>
        /// Write-only target that rebuilds the sold-to adapter from each recipient's ToString text.
        /// The starting index comes from any recipient stashed earlier; IndexOf gives -1 when
        /// nothing was stashed or it is not in the list, so for a stashed item at position 2 the
        /// adapter starts at 2.
        /// </summary>
        public List<RecipientInfoViewModel> Recipients
        {
            get { return null; }
            set
            {
                if (value == null)
                {
                    // A null list still installs an adapter, one created with null, instead of
                    // leaving the previous entries in place.
                    SoldToAccountSpinner.DropDownAdapter = new DropDownListSimpleAdapter(null);
                    return;
                }

                SoldToAccountSpinner.DropDownAdapter =
                        new DropDownListSimpleAdapter(value.Select(x => x.ToString()).ToList())
                        {
                            SelectedIndex = value.IndexOf(_staggeredSelectedRecipient)
                        };
            }
        }

        /// <summary>
        /// Ignores null. When the model's recipient list exists, the setter finds the value's
        /// position and moves both the spinner and the adapter there, each only if it differs.
        /// Without a list, the value is kept in _staggeredSelectedRecipient for the Recipients
        /// setter.
        /// </summary>
        public RecipientInfoViewModel SelectedRecipient
        {
            get { return null; }
            set
            {
                if (value == null) return;


                // forward
                var destination = DataContext.OrderDetails.Recipients;

                if (destination != null)
                {
                    var adapter = SoldToAccountSpinner.DropDownAdapter as DropDownListSimpleAdapter;
                    var idx = destination.IndexOf(value);

                    if (SoldToAccountSpinner.SelectedItemPosition != idx)
                    {
                        SoldToAccountSpinner.SetSelection(idx);
                    }

                    if (adapter != null && adapter.SelectedIndex != idx)
                    {
                        adapter.SelectedIndex = idx;
                    }
                }
                else
                {
                    _staggeredSelectedRecipient = value;
                }

            }
        }

        /// <summary>
        /// Skips the event when there is no model, the order is busy, or the position is negative.
        /// Otherwise it takes the recipient at that position and assigns it only if it is a
        /// different instance, so selections echoed back from the binding do not set the model
        /// again.
        /// </summary>
        private void RecipientSpinnerOnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (DataContext == null) return;
            if (DataContext.OrderDetails.IsBusy) return;

            var okpos = e.Position >= 0;

            if (!okpos) return;

            var selected = DataContext.OrderDetails.Recipients[e.Position];

            if (!ReferenceEquals(DataContext.OrderDetails.SelectedRecipient, selected))
            {
                DataContext.OrderDetails.SelectedRecipient = selected;
            }
        }

        /// <summary>
        /// Same scheme as Recipients, for the ship-to spinner, using _staggeredSelectedAddress for
        /// the starting index.
        /// </summary>
        public List<ShippingAddressViewModel> ShippingAddresses
        {
            get { return null; }
            set
            {
                if (value == null)
                {
                    ShipToAddressSpinner.DropDownAdapter = new DropDownListSimpleAdapter(null);
                    return;
                }

                ShipToAddressSpinner.DropDownAdapter = 
                    new DropDownListSimpleAdapter(value.Select(x => x.ToString()).ToList())
                    { SelectedIndex = value.IndexOf(_staggeredSelectedAddress) };

            }
        }

        /// <summary>
        /// Same scheme as SelectedRecipient: positions both the spinner and its adapter, or stashes
        /// the address until the list exists.
        /// </summary>
        public ShippingAddressViewModel SelectedShippingAddress
        {
            get { return null; }
            set
            {
                if (value == null)
                {
                    return;
                }

                // forward
                var destination = DataContext.OrderDetails.ShippingAddresses;

                if (destination != null)
                {
                    var adapter = ShipToAddressSpinner.DropDownAdapter as DropDownListSimpleAdapter;
                    var idx = destination.IndexOf(value);

                    if (ShipToAddressSpinner.SelectedItemPosition != idx)
                    {
                        ShipToAddressSpinner.SetSelection(idx);
                    }

                    if (adapter != null && adapter.SelectedIndex != idx)
                    {
                        adapter.SelectedIndex = idx;
                    }
                }
                else
                {
                    _staggeredSelectedAddress = value;
                }
            }
        }

        /// <summary>
        /// Mirror of RecipientSpinnerOnItemSelected for shipping addresses, with the same busy,
        /// negative-position and same-instance guards.
        /// </summary>
        private void ShippingAddressSpinnerOnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (DataContext == null) return;
            if (DataContext.OrderDetails.IsBusy) return;

            var okpos = e.Position >= 0;

            if (!okpos) return;

            var selected = DataContext.OrderDetails.ShippingAddresses[e.Position];

            if (!ReferenceEquals(DataContext.OrderDetails.SelectedShippingAddress, selected))
            {
                DataContext.OrderDetails.SelectedShippingAddress = selected;
            }
        }

        /// <summary>
        /// When the confirmation email turns invalid and no shipping dialog is open, the setter
        /// opens it as if the button had been clicked. A false value does nothing.
        /// </summary>
        public bool BindingShippingEmailInvalid
        {
            get { return ModelTask.Result.OrderDetails.IsConfirmationEmailInvalid; }
            set
            {
                if (value && _shippingOptionsDialog == null)
                {
                    ShippingOptionsButtonClick(null, null);
                }
            }
        }

        public string BindingPayeeOrderId
        {
            get { return null; }
            // Appends the order id after the document number label and two spaces; a null id
            // leaves the label followed by the two spaces.
            set { DocumentNumber.Text = Resource.DocumentNumber + "  " + value; }
        }

        /// <summary>
        /// Write-only: true hides the soft keyboard for the fragment's window through the
        /// activity's InputMethodManager, and false changes nothing.
        /// </summary>
        public bool BindingIsBusy
        {
            get { return false; }
            set
            {
                if (value)
                {
                    var manager = (InputMethodManager)MainActivity.Instance.GetSystemService(Android.Content.Context.InputMethodService);
                    manager.HideSoftInputFromWindow(FragmentView.WindowToken, HideSoftInputFlags.None);
                }
            }
        }

        /// <summary>
        /// Rebuilds the message list inside ErrorMessageLayout and shows its parent only when at
        /// least one message was inflated.
        /// </summary>
        public IEnumerable<MessageItemViewModel> BindingMessages
        {
            get { return ModelTask.Result.Messages; }
            set
            {
                // When embedded in case list, we don't have a parent that operates like a ViewController so
                // we can simply ignore all the messages
                if (ErrorMessageLayout == null)
                {
                    return;
                }

                ErrorsAndWarningsHelper.InflateMessages(value, ErrorMessageLayout);

                ((View)ErrorMessageLayout.Parent).Visibility = (ErrorMessageLayout.ChildCount > 0)
                    ? ViewStates.Visible
                    : ViewStates.Gone;

                // on narrow devices, errors must fit within 100dp or scroll or just get chopped off
                if (ErrorMessageLayout.Parent == MenubarWarningLayout)
                {
                    if (ErrorMessageLayout.ChildCount > 2)
                    {
                        ((View)ErrorMessageLayout.Parent).LayoutParameters.Height = ViewHelper.DpToPx(100);
                        ScrollFrame.ProcessView(MenubarWarningLayout);
                    }
                    else
                    {
                        ((View)ErrorMessageLayout.Parent).LayoutParameters.Height = ViewGroup.LayoutParams.WrapContent;
                        ScrollFrame.StopProcessingView(MenubarWarningLayout);
                    }
                }
            }
        }

        /// <summary>
        /// True shows the "sold-to cannot be empty" text in red on the value label, after saving
        /// its current colors, then scrolls down and requests a redraw. False hides the label again
        /// and restores the saved colors, if any were saved.
        /// </summary>
        public bool BindingInvalidAccount
        {
            get
            {
                return ModelTask.Result.OrderDetails.IsSoldToAccountInvalid;
            }
            set
            {
                if (value)
                {
                    SoldToAccountValueLabel.Visibility = ViewStates.Visible;

                    SoldToAccountValueLabel.Text = Resource.SoldToAccountCannotBeEmpty;
                    _defaultTextColors = SoldToAccountValueLabel.TextColors;
                    SoldToAccountValueLabel.SetTextColor(Android.Graphics.Color.Red);

                    ScrollFrame.ScrollDown();

                    MainLayout.PostInvalidate();
                }
                else
                {
                    SoldToAccountValueLabel.Visibility = ViewStates.Gone;

                    if (_defaultTextColors != null)
                    {
                        SoldToAccountValueLabel.SetTextColor(_defaultTextColors);
                    }
                }
            }
        }

        /// <summary>
        /// Same behavior as BindingInvalidAccount for the ship-to address label, sharing the saved
        /// colors field.
        /// </summary>
        public bool BindingInvalidAddress
        {
            get { return ModelTask.Result.OrderDetails.IsShipToAddressInvalid; }
            set
            {
                if (value)
                {
                    ShipToAddressValueLabel.Visibility = ViewStates.Visible;
                    ShipToAddressValueLabel.Text = Resource.ShipToAddressCannotBeEmpty;
                    _defaultTextColors = ShipToAddressValueLabel.TextColors;
                    ShipToAddressValueLabel.SetTextColor(Android.Graphics.Color.Red);
                    ScrollFrame.ScrollDown();
                    MainLayout.PostInvalidate();
                }
                else
                {
                    ShipToAddressValueLabel.Visibility = ViewStates.Gone;
                    if (_defaultTextColors != null)
                    {
                        ShipToAddressValueLabel.SetTextColor(_defaultTextColors);
                    }
                }
            }
        }

        #endregion Bindings
        /// <summary>
        /// Reads the backing fields rather than the properties, so no FindViewById lookup happens
        /// during teardown. It must run before OnDestroyView clears those fields.
        /// </summary>
        private void OnDestroyViewSpecific()
        {
            // Cleared so OnResume resolves the message container again from the next inflated
            // view.
            ErrorMessageLayout = null;

            if (_shippingOptionsButton != null)
            {
                _shippingOptionsButton.Click -= ShippingOptionsButtonClick;
            }

            if (_shippingOptionsButton != null)
            {
                _shippingOptionsButton.Click -= ShippingOptionsButtonClick;
            }

            if (_noItemsMessage != null)
            {
                _noItemsMessage.Click -= NoItemsMessageOnClick;
            }

            // Disposing the menu handles releases what MenuHelper.CreateMenu set up for the three
            // menus.
            _menuHelper?.Dispose();

            _menuHelperRight?.Dispose();

            _menuHelperTop?.Dispose();

        }

        /// <summary>
        /// Acts only when the model task has completed successfully with a non-null model, so a
        /// click during loading or after a failed load does nothing.
        /// </summary>
        private void NoItemsMessageOnClick(object sender, EventArgs eventArgs)
        {
            if ((ModelTask.Status == TaskStatus.RanToCompletion) &&
                (ModelTask.Result != null))
            {
                ModelTask.Result.AddToolsToShoppingCart();
            }
        }

        /// <summary>
        /// Each view property looks up its view by resource id on first use and caches it. After
        /// OnDestroyView clears the cache, the next access searches the current view hierarchy
        /// again.
        /// </summary>
        public LinearLayout MainLayout
        {
            get { return _mainLayout ?? (_mainLayout = this.FindViewById<LinearLayout>(Resource.Id.mainLayout)); }
        }

        public LinearLayout NameLayoutTop
        {
            get { return _nameLayoutTop ?? (_nameLayoutTop = this.FindViewById<LinearLayout>(Resource.Id.nameLayoutTop)); }
        }

        public SnappingScrollView ScrollFrame
        {
            get { return _scrollFrame ?? (_scrollFrame = this.FindViewById<SnappingScrollView>(Resource.Id.scrollFrame)); }
        }

        public FlowLayout MenuLayoutTop
        {
            get { return _menuLayoutTop ?? (_menuLayoutTop = this.FindViewById<FlowLayout>(Resource.Id.menuLayoutTop)); }
        }

        public Switch ViewSwitchTop
        {
            get { return _viewSwitchTop ?? (_viewSwitchTop = this.FindViewById<Switch>(Resource.Id.viewSwitchTop)); }
        }

        public LinearLayout TopLayout
        {
            get { return _topLayout ?? (_topLayout = this.FindViewById<LinearLayout>(Resource.Id.topLayout)); }
        }

        public TextView DocumentNumber
        {
            get { return _documentNumber ?? (_documentNumber = this.FindViewById<TextView>(Resource.Id.documentNumber)); }
        }

        public FrameLayout SpreadSheetFrame
        {
            get { return _spreadSheetFrame ?? (_spreadSheetFrame = this.FindViewById<FrameLayout>(Resource.Id.spreadSheetFrame)); }
        }

        public SpreadSheetView SpreadSheetLayoutOrigin
        {
            get { return _spreadSheetLayoutOrigin ?? (_spreadSheetLayoutOrigin = this.FindViewById<SpreadSheetView>(Resource.Id.spreadSheetLayoutOrigin)); }
        }

        public SpreadSheetView SpreadSheetLayoutItems
        {
            get { return _spreadSheetLayoutItems ?? (_spreadSheetLayoutItems = this.FindViewById<SpreadSheetView>(Resource.Id.spreadSheetLayoutItems)); }
        }

        public GridLayout BottomGrid
        {
            get { return _bottomGrid ?? (_bottomGrid = this.FindViewById<GridLayout>(Resource.Id.BottomGrid)); }
        }

        public TextView NoItemsMessage
        {
            get { return _noItemsMessage ?? (_noItemsMessage = this.FindViewById<TextView>(Resource.Id.noItemsMessage)); }
        }

        /// <summary>
        /// BindingMessages compares the message container's parent with this view by reference to
        /// decide whether the 100dp limit applies.
        /// </summary>
        public ScrollView MenubarWarningLayout
        {
            get { return _menubarWarningLayout ?? (_menubarWarningLayout = this.FindViewById<ScrollView>(Resource.Id.menubarWarningLayout)); }
        }

        public GridLayout SoldToShipToLayout
        {
            get { return _soldToShipToLayout ?? (_soldToShipToLayout = this.FindViewById<GridLayout>(Resource.Id.soldToShipToLayout)); }
        }

        public TextView PurchaseOrder
        {
            get { return _purchaseOrder ?? (_purchaseOrder = this.FindViewById<TextView>(Resource.Id.purchaseOrder)); }
        }

        public EditText PurchaseOrderEdit
        {
            get { return _purchaseOrderEdit ?? (_purchaseOrderEdit = this.FindViewById<EditText>(Resource.Id.purchaseOrderEdit)); }
        }

        public EditText CustomerContactEdit
        {
            get { return _customerContactEdit ?? (_customerContactEdit = this.FindViewById<EditText>(Resource.Id.customerContactEdit)); }
        }

        public DropDownList SoldToAccountSpinner
        {
            get { return _soldToAccountSpinner ?? (_soldToAccountSpinner = this.FindViewById<DropDownList>(Resource.Id.soldToAccountSpinner)); }
        }

        public TextView SoldToAccountValueLabel
        {
            get { return _soldToAccountValueLabel ?? (_soldToAccountValueLabel = this.FindViewById<TextView>(Resource.Id.soldToAccountValueLabel)); }
        }

        public Button FindCustomer
        {
            get { return _findCustomer ?? (_findCustomer = this.FindViewById<Button>(Resource.Id.findCustomer)); }
        }

        public DropDownList ShipToAddressSpinner
        {
            get { return _shipToAddressSpinner ?? (_shipToAddressSpinner = this.FindViewById<DropDownList>(Resource.Id.shipToAddressSpinner)); }
        }

        public TextView ShipToAddressValueLabel
        {
            get { return _shipToAddressValueLabel ?? (_shipToAddressValueLabel = this.FindViewById<TextView>(Resource.Id.shipToAddressValueLabel)); }
        }

        public TextView DescriptionTitle
        {
            get { return _descriptionTitle ?? (_descriptionTitle = this.FindViewById<TextView>(Resource.Id.descriptionTitle)); }
        }

        public EditText DescriptionEdit
        {
            get { return _descriptionEdit ?? (_descriptionEdit = this.FindViewById<EditText>(Resource.Id.descriptionEdit)); }
        }

        public LinearLayout ShippingOptionsLayout
        {
            get { return _shippingOptionsLayout ?? (_shippingOptionsLayout = this.FindViewById<LinearLayout>(Resource.Id.shippingOptionsLayout)); }
        }

        public Button ShippingOptionsButton
        {
            get { return _shippingOptionsButton ?? (_shippingOptionsButton = this.FindViewById<Button>(Resource.Id.shippingOptionsButton)); }
        }

        public TextView TotalPriceValue
        {
            get { return _totalPriceValue ?? (_totalPriceValue = this.FindViewById<TextView>(Resource.Id.totalPriceValue)); }
        }

        public TextView PaymentTermsValue
        {
            get { return _paymentTermsValue ?? (_paymentTermsValue = this.FindViewById<TextView>(Resource.Id.paymentTermsValue)); }
        }

        /// <summary>
        /// OnResume picks this container for messages on tall devices and MenubarWarningLayout on
        /// all others.
        /// </summary>
        public ScrollView InlineWarningLayout
        {
            get { return _inlineWarningLayout ?? (_inlineWarningLayout = this.FindViewById<ScrollView>(Resource.Id.inlineWarningLayout)); }
        }

        public GridLayout ConfirmModeTable
        {
            get { return _confirmModeTable ?? (_confirmModeTable = this.FindViewById<GridLayout>(Resource.Id.confirmModeTable)); }
        }

        public FlowLayout MenuLayout
        {
            get { return _menuLayout ?? (_menuLayout = this.FindViewById<FlowLayout>(Resource.Id.menuLayout)); }
        }

        public FlowLayout RightMenuLayout
        {
            get { return _rightMenuLayout ?? (_rightMenuLayout = this.FindViewById<FlowLayout>(Resource.Id.RightMenuLayout)); }
        }

        public FrameLayout BottomOverlay
        {
            get { return _bottomOverlay ?? (_bottomOverlay = this.FindViewById<FrameLayout>(Resource.Id.bottomOverlay)); }
        }

        public ImageView BottomArrow
        {
            get { return _bottomArrow ?? (_bottomArrow = this.FindViewById<ImageView>(Resource.Id.bottomArrow)); }
        }

        public FrameLayout TopOverlay
        {
            get { return _topOverlay ?? (_topOverlay = this.FindViewById<FrameLayout>(Resource.Id.topOverlay)); }
        }

        public ImageView TopArrow
        {
            get { return _topArrow ?? (_topArrow = this.FindViewById<ImageView>(Resource.Id.topArrow)); }
        }

        /// <summary>
        /// The Visible binding on this overlay follows SpreadSheetIsBusy.
        /// </summary>
        public FrameLayout ProgressBar
        {
            get { return _progressBar ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.progressBar)); }
        }

        public TextView LoadingMessage
        {
            get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loadingMessage)); }
        }


        /// <summary>
        /// Teardown order: view-specific cleanup, then every cached view reference is released,
        /// then the base class runs last.
        /// </summary>
        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();
            _mainLayout = null;
            _nameLayoutTop = null;
            _scrollFrame = null;
            _menuLayoutTop = null;
            _viewSwitchTop = null;
            _topLayout = null;
            _documentNumber = null;
            _spreadSheetFrame = null;
            _spreadSheetLayoutOrigin = null;
            _spreadSheetLayoutItems = null;
            _bottomGrid = null;
            _noItemsMessage = null;
            _menubarWarningLayout = null;
            _soldToShipToLayout = null;
            _purchaseOrder = null;
            _purchaseOrderEdit = null;
            _customerContactEdit = null;
            _soldToAccountSpinner = null;
            _soldToAccountValueLabel = null;
            _findCustomer = null;
            _shipToAddressSpinner = null;
            _shipToAddressValueLabel = null;
            _descriptionTitle = null;
            _descriptionEdit = null;
            _shippingOptionsLayout = null;
            _shippingOptionsButton = null;
            _totalPriceValue = null;
            _paymentTermsValue = null;
            _inlineWarningLayout = null;
            _confirmModeTable = null;
            _menuLayout = null;
            _rightMenuLayout = null;
            _bottomOverlay = null;
            _bottomArrow = null;
            _topOverlay = null;
            _topArrow = null;
            _progressBar = null;
            _loadingMessage = null;

            // Called after the references are released, so no cached view outlives the destroyed
            // view hierarchy.
            base.OnDestroyView();
        }
    }
}
