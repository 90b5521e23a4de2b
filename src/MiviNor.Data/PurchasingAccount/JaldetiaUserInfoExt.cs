using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Data.PurchasingAccount
{
    /// <summary>
    /// This is the complete jaldetia user info. The member variables are kept completely
    /// separate from the JaldetiaUserInfo.
    /// </summary>
    public class JaldetiaUserInfoExt : IJaldetiaUserInfoExt
    {
        /// <summary>
        /// Copies the fields from the source. JaldetiaUserId cannot be changed afterwards.
        /// </summary>
        public JaldetiaUserInfoExt(IJaldetiaUserInfo jaldetiaUserInfo)
        {
            JaldetiaUserId = jaldetiaUserInfo.JaldetiaUserId;
            UserName = jaldetiaUserInfo.UserName;
            FirstName = jaldetiaUserInfo.FirstName;
            LastName = jaldetiaUserInfo.LastName;
            IsSelected = jaldetiaUserInfo.IsSelected;
        }

        public JaldetiaUserInfoExt()
        {
        }

        #region IJaldetiaUserInfoExt

        public int JaldetiaUserId { get; private set; }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool IsSelected { get; set; }

        /// <summary>
        /// For example, "jdoe", "John" and "Doe" give "jdoe [John, Doe]". Null parts become empty
        /// text.
        /// </summary>
        public string DisplayText => UserName + " [" + FirstName + ", " + LastName + "]";

        #endregion IJaldetiaUserInfoExt
    }
}
