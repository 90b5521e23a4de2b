/*
 * A list row view for one purchasing account, created by PurchasingAccountsAdapter. The
 * constructor sets localized labels, wires click and editor handlers, and binds the custom
 * Binding* properties. Those properties are binding targets whose setters update widgets rather
 * than store values. The account's validity drives a status icon and the dealer logo opacity. If
 * the refresh button was pressed and the result comes back invalid, the failure tooltip pops up
 * automatically. Customer accounts show sold-to and ship-to details with bold headings. Soltetor
 * and dalnovel center accounts show a seller header and a logo.
 */
using System;
using System.Drawing;
using System.Text;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Common;
using MiviNor.CommonMobile.Helpers;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using LocalizableResource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.UI.Droid.FinalScreens.UserPreferences.MvvmCross
{
    internal class PurchasingAccountView : MvxListItemView
    {
        private readonly ImageView _validationStatus;
        private MvxFluentBindingDescriptionSet<PurchasingAccountView, PurchasingAccountBaseViewModel> _set;
        /// <summary>
        /// Set by the refresh button and cleared when a definite true or false result arrives. It
        /// lets an invalid result that follows an explicit refresh show its tooltip without a tap.
        /// </summary>
        private bool _validationRequested;
        /// <summary>
        /// Last validity applied to the widgets. It starts null, so the first true or false is
        /// applied. A first null matches it and is skipped, leaving the icon as the layout defines
        /// it.
        /// </summary>
        private bool? _wasValid;

        /// <summary>
        /// Null when DataContext is missing or is not a purchasing account view model.
        /// </summary>
        protected PurchasingAccountBaseViewModel DataContextTyped => DataContext as PurchasingAccountBaseViewModel;
        public PurchasingAccountView(Android.Content.Context context, IMvxLayoutInflaterHolder layoutInflater,
            object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflater, dataContext, parent, templateId)
        {
            var refreshButton = Content.FindViewById<Button>(Resource.Id.accountPrefs_pacccount_mvxlistitem_validatestatus_btnRefresh);
            // This handler only records the request; BindingIsValid consumes the flag when the
            // next result changes the validity.
            refreshButton.Click += (s, e) => _validationRequested = true;

            _validationStatus = Content.FindViewById<ImageView>(Resource.Id.AccountPrefs_mvxlistitem_validation_status);
            _validationStatus.Click += ValidationStatusOnClick;

            var whereToFind = Content.FindViewById<EditText>(Resource.Id.accountPrefs_pacccount_mvxlistitem_universalidfield_edit);
            // Pressing the keyboard action hides the keyboard and runs the view model's
            // ValidateAction on itself. It does not set _validationRequested, so a failure here
            // shows the icon but no automatic tooltip.
            whereToFind.EditorAction += (s, e) =>
            {
                var inputMethodManager = (InputMethodManager)MainActivity.Instance.GetSystemService(Android.Content.Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(Content.WindowToken, HideSoftInputFlags.None);
                DataContextTyped.ValidateAction.Invoke(DataContextTyped);
            };

            var chkDefault = Content.FindViewById<CheckBox>(Resource.Id.accountPrefs_pacccount_mvxlistitem_useasdefault_chk);
            chkDefault.Text = LocalizableResource.UseAsMyDefaultAccount;

            var createEditableText = Content.FindViewById<TextView>(Resource.Id.pacccount_mvxlistitem_creation_tooltip);
            createEditableText.Text = LocalizableResource.EditNotAllowedReason;

            var validateBn = Content.FindViewById<Button>(Resource.Id.accountPrefs_pacccount_mvxlistitem_validatestatus_btnRefresh);
            validateBn.Text = LocalizableResource.Validate;

            _set = this.CreateBindingSet<PurchasingAccountView, PurchasingAccountBaseViewModel>();

            // Bind() with no target binds to this view, so every IsAccountValid change runs the
            // BindingIsValid setter.
            _set.Bind()
                .For(v => v.BindingIsValid).To(m => m.IsAccountValid);

            var headerText = Content.FindViewById<TextView>(Resource.Id.accountPrefs_pcaccount_listitem_header);
            _set.Bind(headerText).For(v => v.Text).To(m => m.HeaderText);

            // Chosen once, from the data context present at construction. Customer accounts get a
            // second set typed to the subclass, and both name bindings call UpdateDetails. Other
            // accounts bind the whole view model to BindingModelBase so its setter can fill the
            // seller header and logo.
            if (DataContextTyped is PELRITOCustomerAccountViewModel pelritoCAccountViewModel)
            {
                var set = this.CreateBindingSet<PurchasingAccountView, PELRITOCustomerAccountViewModel>();

                set.Bind().For(v => v.BindingShipTo).To(m => m.ShipToName);
                set.Bind().For(v => v.BindingSoldTo).To(m => m.SoldToName);

                set.Apply();
            }
            else
                _set.Bind().For(v => v.BindingModelBase).To(m => m);

            // Applied after the branch so the BindingModelBase binding, when added, is included.
            _set.Apply();
        }

        private void FindLayoutOnClick(object s, EventArgs e)
        {
            var inputView = s as View;
            TooltipHelper.ShowTooltip(LocalizableResource.ContatctSaleRepJALDETIA, inputView, GravityFlags.Top, 3000).AndDoNothing();
        }

        public override object DataContext
        {
            get => base.DataContext;
            // Runs again when a row is reused for another item and sets the texts that depend on
            // the account type. Removing before adding keeps FindLayoutOnClick attached once,
            // however often the context is set. A null context detaches it.
            set
            {
                base.DataContext = value;
                if (DataContextTyped is PELRITOCustomerAccountViewModel)
                {
                    Content.FindViewById<TextView>(Resource.Id.accountPrefs_pacccount_mvxlistitem_sellerInfoHeader).Text = LocalizableResource.DistributorName;
                    Content.FindViewById<TextView>(Resource.Id.accountPrefs_pacccount_mvxlistitem_selectedShipToHeader).Text = LocalizableResource.ShipTo;
                    Content.FindViewById<TextView>(Resource.Id.accountPrefs_pacccount_mvxlistitem_selectedSalesOrgHeader).Text = LocalizableResource.SalesOrgNumber;
                    Content.FindViewById<TextView>(Resource.Id.accountPrefs_pacccount_mvxlistitem_nowInfo).Text = LocalizableResource.WhereToFindCustmerAccountInfo;

                    var findOutLayout = Content.FindViewById<ViewGroup>(Resource.Id.accountPrefs_pacccount_mvxlistitem_findout_layout);
                    findOutLayout.Click -= FindLayoutOnClick;
                    findOutLayout.Click += FindLayoutOnClick;
                }
                else if (DataContextTyped != null)
                    Content.FindViewById<TextView>(Resource.Id.accountPrefs_pcaccount_mvxlistitem_create_description).Text = LocalizableResource.PACreateBusinessAccount;
                else
                {
                    var findOutLayout = Content.FindViewById<ViewGroup>(Resource.Id.accountPrefs_pacccount_mvxlistitem_findout_layout);
                    if (findOutLayout != null)
                        findOutLayout.Click -= FindLayoutOnClick;
                }
            }
        }

        private void ValidationStatusOnClick(object sender, EventArgs eventArgs)
        {
            // Comparing a bool? to false matches only an explicit false, so an unknown (null)
            // state shows no tooltip.
            if (DataContextTyped.IsAccountValid == false)
                TooltipHelper.ShowTooltip(GetFailureReason(), _validationStatus, GravityFlags.Left, 2000).AndDoNothing();
        }

        public PurchasingAccountBaseViewModel BindingModelBase
        {
            // Always returns null; the property exists only to receive the bound view model in its
            // setter.
            get => null;
            set
            {
                if (DataContextTyped is PELRITOSoltetorAccountViewModel pelritoSoltetorAccountViewModel)
                {
                    Content.FindViewById<TextView>(Resource.Id.accountPrefs_pacccount_mvxlistitem_sellerInfoHeader).Text = LocalizableResource.SoltetorUserName;
                    Content.FindViewById<ImageViewEx>(Resource.Id.pacccount_mvxlistitem_dealer_logo_image).SetUrlDrawable(pelritoSoltetorAccountViewModel.Logo.Url);
                }
                else if (DataContextTyped is DalnovelCenterAccountViewModel dalnovelCenterAccountViewModel)
                {
                    Content.FindViewById<TextView>(Resource.Id.accountPrefs_pacccount_mvxlistitem_sellerInfoHeader).Text = LocalizableResource.DalnovelCenterUserName;
                    Content.FindViewById<ImageViewEx>(Resource.Id.pacccount_mvxlistitem_dealer_logo_image).SetUrlDrawable(dalnovelCenterAccountViewModel.Logo.Url);
                }
            }
        }

        public bool? BindingIsValid
        {
            get => DataContextTyped.IsAccountValid;
            set
            {
                // Work happens only when the validity differs from the last applied value. Null
                // hides the icon with Invisible, which keeps its space. False shows the blocked
                // icon and true shows the verified icon. The logo is fully opaque only for true
                // and half transparent for false or null.
                if (value != _wasValid)
                {
                    _validationStatus.Visibility = value.HasValue ? ViewStates.Visible : ViewStates.Invisible;
                    if (value == false)
                    {
                        _validationStatus.SetImageResource(Resource.Drawable.statusBlockedSmall);
                        if (_validationRequested)
                        {
                            // PerformClick runs ValidationStatusOnClick, which shows the failure
                            // reason for 2000 ms.
                            _validationStatus.PerformClick();
                        }
                        _validationRequested = false;
                    }
                    else if (value == true)
                    {
                        _validationStatus.SetImageResource(Resource.Drawable.dealerVarifiedSmall);
                        _validationRequested = false;
                    }

                    var dealerLogo = Content.FindViewById<ImageView>(Resource.Id.pacccount_mvxlistitem_dealer_logo_image);
                    if (dealerLogo != null)
                        dealerLogo.Alpha = value == true ? 1.0f : 0.5f;

                    _wasValid = value;
                }
            }
        }

        public string BindingSoldTo
        {
            get => ((PELRITOCustomerAccountViewModel)DataContextTyped).SoldToName;
            // Both name setters ignore the incoming value and rebuild the whole details text from
            // the view model, so either binding update refreshes both lines.
            set => UpdateDetails();
        }


        public string BindingShipTo
        {
            get => ((PELRITOCustomerAccountViewModel)DataContextTyped).ShipToName;
            set => UpdateDetails();
        }

        /// <summary>
        /// Hides the details when both names are empty or null, or when the item is not a customer
        /// account. Otherwise it writes four lines (label, sold-to name, label, ship-to name) and
        /// makes both labels bold.
        /// </summary>
        private void UpdateDetails()
        {
            var viewModel = DataContextTyped as PELRITOCustomerAccountViewModel;
            var infoLayout = Content.FindViewById<TextView>(Resource.Id.accountPrefs_pacccount_mvxlistitem_detailsGroup);

            if (string.IsNullOrEmpty(viewModel?.ShipToName) && string.IsNullOrEmpty(viewModel?.SoldToName))
                infoLayout.Visibility = ViewStates.Gone;
            else
            {
                var details = new StringBuilder()
                    .AppendLine(LocalizableResource.SoldToName)
                    .AppendLine(viewModel.SoldToName)
                    .AppendLine(LocalizableResource.ShipToAddress)
                    .Append(viewModel.ShipToName)
                    .ToString();

                var spannable = SpannableFactory.Instance.NewSpannable(details);
                // With a sold-to label of "Sold to", a sold-to name of "North" and a one-character
                // newline, the first bold span covers 0 to 7. IndexOf then finds the ship-to label
                // "Ship to" at 14, giving a second span of 14 to 21.
                int startIndexC1 = LocalizableResource.SoldToName.Length;
                int startIndexC2 = details.IndexOf(LocalizableResource.ShipToAddress, StringComparison.Ordinal);
                int endIndexC2 = startIndexC2 + LocalizableResource.ShipToAddress.Length;

                spannable.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, startIndexC1, SpanTypes.ExclusiveExclusive);
                spannable.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), startIndexC2, endIndexC2, SpanTypes.ExclusiveExclusive);

                infoLayout.SetText(spannable, TextView.BufferType.Spannable);
                infoLayout.Visibility = ViewStates.Visible;
            }
        }

        private string GetFailureReason()
        {
            // Returns null for any account type not listed here.
            switch (DataContextTyped)
            {
                case PELRITOCustomerAccountViewModel _:
                case PELRITOSoltetorAccountViewModel _:
                    return LocalizableResource.NotVarifiedAccountToolTipJALDETIA;
                case DalnovelCenterAccountViewModel _:
                    return LocalizableResource.NotVarifiedAccountToolTipDalnovel;
                default:
                    return null;
            }
        }
    }
}
