using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.Infrastructure.ViewModels.Job
{
    /// <summary>
    /// Sign-in to the purchasing account of an order, shown before the order's shopping cart can
    /// be used. A successful login completes ClosePopupWindowTaskCompletionSource with true; a
    /// failed one keeps the popup open and shows ErrorMessage.
    /// </summary>
    public class ShoppingCartSignInViewModel : AsyncEnabledViewModel
    {
        private readonly IContext _context;
        private readonly List<Brand> _brands;
        private readonly IPurchasingAccountInfoExt _purchasingAccountInfo;
        private readonly bool _cacheCredentialsOnly;
        private string _errorMessage;
        private ICommand _loginCommand;

        public ShoppingCartSignInViewModel(IContext context, IOrder order, bool cacheCredentialsOnly, string errorMessage)
        {
            _context = context;
            _brands = order.Info.Brands;
            _purchasingAccountInfo = order.Info.PurchasingAccountInfoExt;
            _cacheCredentialsOnly = cacheCredentialsOnly;
            _errorMessage = errorMessage;

            var brand = _brands.FirstOrDefault();
            Title = _purchasingAccountInfo.Name;
            AccountUrl = ECommerceHelper.GetBusinessAccountUrl(brand, _context.Get<IApplicationConfiguration>().IsEcommerceTestMode);
            var logoName = ClientBranding.Instance.Brands.FirstOrDefault(b => b.Brand == brand)?.BrandLogoImageName;
            BrandImage = new BitmapImage(string.IsNullOrEmpty(logoName) ? null : ApplicationObjectsProvider.Instance.Get<IImageCacheService>().FindSynchronous(logoName, ImageType.BrandLogo));
            // The user name last used for this account is offered again.
            UserId = _context.Get<IActivity>().UserAccountActions.GetEcommerceLoginCredentials(_brands, _purchasingAccountInfo)?.UserName;
        }

        /// <summary>
        /// Shows the sign-in popup for the order's purchasing account and returns whether the user
        /// signed in. errorMessage, when given, is shown from the start.
        /// </summary>
        public static bool ShowSignInDialog(IContext context, IOrder order, bool cacheCredentialsOnly, string errorMessage)
        {
            var viewModel = new ShoppingCartSignInViewModel(context, order, cacheCredentialsOnly, errorMessage);
            context.Get<IWindowPopupService>().ShowDialog(viewModel);
            var closeTask = viewModel.ClosePopupWindowTaskCompletionSource.Task;
            return closeTask.IsCompleted && closeTask.Result;
        }

        public string Title { get; }

        /// <summary>
        /// Where a business account for the brand can be created.
        /// </summary>
        public string AccountUrl { get; }

        public ImageSource BrandImage { get; }

        /// <summary>A stored purchasing account is linked to the order, so its user id is fixed.</summary>
        public bool IsAnyPurchasingAccountLinked => _purchasingAccountInfo.Id != 0;

        public string UserId { get; set; }

        public string Password { get; set; }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            private set { SetProperty(ref _errorMessage, value, () => ErrorMessage); }
        }

        public ICommand LoginCommand
        {
            get { return _loginCommand ?? (_loginCommand = new SimpleCommand(o => Login())); }
        }

        private void Login()
        {
            ErrorMessage = null;
            var userAccountActions = _context.Get<IActivity>().UserAccountActions;
            ExecuteAsync(CancellationToken.None, () => _cacheCredentialsOnly
                ? userAccountActions.CachePurchasingAccount(_brands, _purchasingAccountInfo, Password, UserId)
                : userAccountActions.LoginToPurchasingAccount(_brands, _purchasingAccountInfo, Password, UserId),
                (token, result) =>
                {
                    if (result.Success)
                        ClosePopupWindowTaskCompletionSource.TrySetResult(true);
                    else
                        ErrorMessage = result.Message;
                });
        }
    }
}
