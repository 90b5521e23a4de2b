using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Client.Infrastructure.Activities
{
  using MiviNor.DataContractsInterface.McSubscription;
  using MiviNor.DataContractsInterface.User;
  using MiviNor.Enumerations.Constants;
  using MiviNor.Enumerations.Enum;
  using MiviNor.Interface;
  using MiviNor.Interface.Analytics;
  using MiviNor.Interface.PurchasingAccount;

  /// <summary>
  /// Define actions applied to user accounts
  /// </summary>
  public interface IUserAccountActions
  {
    #region Sign in/sign out

    /// <summary>
    /// Sign in
    /// </summary>
    /// <param name="redirectToHome">Redirect to homepage</param>
    /// <param name="newUser">New user account</param>
    /// <param name="errorMessage">Error message to display on sign in failure</param>
    void SignIn(bool redirectToHome = false, IUser newUser = null, string errorMessage = null);

    /// <summary>
    /// Sign out
    /// </summary>
    void SignOut();

    /// <summary>
    /// Sign out and re-initialize app
    /// </summary>
    void SignOutAndReinitializeApp();

    #endregion

    #region Account management

    /// <summary>
    /// Create a new account
    /// </summary>
    /// <param name="allowsSignIn">Do sign in after account creation</param>
    /// <param name="userInfo">User info from Sales force</param>
    void CreateNewAccount(bool allowsSignIn = true, IUserInfo userInfo = null);

    /// <summary>
    /// Reset password
    /// </summary>
    /// <param name="email">Email address</param>
    /// <param name="user">User</param>
    void ResetPassword(string email, IUser user = null);

    /// <summary>
    /// Change password
    /// </summary>
    /// <param name="credentials">User credentials or null to prompt for new password</param>
    void ChangePassword(ICredentials credentials = null);

    /// <summary>
    /// Change email address
    /// </summary>
    void ChangeEmailAddress();

    /// <summary>
    /// Re-initialize
    /// </summary>
    void ReInitialize();

    /// <summary>
    /// is user logged?
    /// </summary>
    /// <returns>true if logged</returns>
    bool IsUserLogged();

    /// <summary>
    /// Starts a free trial for the detected subscription.
    /// </summary>
    IClientMcOrganizationProductInfo StartFreeTrial();

    /// <summary>
    /// Request a paid subscription.
    /// </summary>
    /// <param name="isForRenewal">True when renewing a gold to platinum</param>
    IClientMcOrganizationProductInfo RequestSubscription(bool isForRenewal = false);

    /// <summary>
    /// To download and install the application from Camtool
    /// </summary>
    void DownloadInstallApplication();

    #endregion

    #region Purchase options

    /// <summary>
    /// Activates a purchasing account.<br />
    /// Sets LoginResultInfo.BrandSession.IsActive to true for each valid purchasing account for any brand.
    /// </summary>
    /// <param name="brands">Brand (in selectedorder)</param>
    /// <param name="purchasingAccountInfo">Purchasing account information</param>
    /// <param name="password">Password</param>
    /// <param name="userName">User name</param>
    /// <returns>Result information</returns>
    ILoginResultInfo<IPurchasingAccountInfoExt> LoginToPurchasingAccount(List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo, string password, string userName);

    /// <summary>
    /// Caches the purchasing account for the secured storage.
    /// </summary>
    /// <param name="brands">Brands (in selected order)</param>
    /// <param name="purchasingAccountInfo">Purchasing account information</param>
    /// <param name="password">Password</param>
    /// <param name="userName">User name</param>
    /// <returns>Result information</returns>
    ILoginResultInfo<IPurchasingAccountInfoExt> CachePurchasingAccount(List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo, string password, string userName);

    /// <summary>
    /// Gets the purchasing account login credentials
    /// </summary>
    /// <param name="brands">Brands (in selected order)</param>
    /// <param name="purchasingAccountInfo">Purchasing account information</param>
    /// <returns>The login credentials</returns>
    ISecuredCredentialsBase GetEcommerceLoginCredentials(List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo);

    /// <summary>
    /// Display disclaimer
    /// </summary>
    void DisplayDisclaimer();

    /// <summary>
    /// Display the license associated to a given license key
    /// </summary>
    /// <param name="licenses">The license keys</param>
    void DisplayLicense(IEnumerable<string> licenses);
    #endregion

    /// <summary>
    /// Perform overall user account cleanup when application is terminating
    /// </summary>
    void OnMainViewClosing();

    /// <summary>
    /// Displays the options to select manufacturing brand
    /// </summary>
    /// <param name="forceDefault">Forces default manufacturing brand selection</param>
    void ShowManufacturerOptions(bool forceDefault);

    /// <summary>
    /// Displays the options to select manufacturing brand
    /// </summary>
    /// <param name="userSelectableBrands">User selectable brands</param>
    /// <returns>Selected brands or null if user has cancelled</returns>
    Brand? ShowManufacturerOptions(List<Brand> userSelectableBrands);

    /// <summary>
    /// Gets user work group.
    /// </summary>
    void GetUserWorkGroup();

    /// <summary>
    /// Download brand logos
    /// </summary>
    void DownloadBrandsLogos();

    /// <summary>
    /// Expiry time for timeouts
    /// </summary>
    uint ExpiryTimeInSeconds { get; }

    /// <summary>
    /// Initializes the analytics
    /// </summary>
    IAnalyticsParameters InitializeAnalytics();

    /// <summary>
    /// Re-initializes the analytics on account sign in
    /// </summary>
    void ReinitializeAnalyticsOnUserSignIn();

    /// <summary>
    /// Impersonate another user
    /// </summary>
    /// <param name="impersonatedUserEmailAddress">User email address</param>
    /// <param name="requesterPassword">Impersonated user password if requesting for PCC Admin</param>
    UserOperationResult StartImpersonateUser(string impersonatedUserEmailAddress, string requesterPassword);

    /// <summary>
    /// Logout impersonated user
    /// </summary>
    void LogoutImpersonatedUser();
  }
}
