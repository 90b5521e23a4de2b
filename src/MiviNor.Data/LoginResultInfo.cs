using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Result of a login attempt together with any returned login info.
    /// </summary>
    public class LoginResultInfo<T> : ILoginResultInfo<T> where T : class
    {
        public T LoginInfo { get; private set; }
        public bool Success { get; private set; }
        public string Message { get; set; }

        /// <summary>
        /// Constructor which sets LoginInfo, as well as sets Success to true if info is not null; Also LoginInfo is set at last so that extending classes can use LoginInfo in Message property's implmentation
        /// </summary>
        /// <param name="loginInfo"></param>
        public LoginResultInfo(T loginInfo): this(loginInfo != null, string.Empty, null)
        {
            LoginInfo = loginInfo;
        }

        public LoginResultInfo(bool success, string message, T loginInfo)
        {
            Success = success;
            Message = message;
            LoginInfo = loginInfo;
        }
    }
}
