/*
 * Carries the outcome of a proxy credential prompt: either a username and password, or a
 * cancellation with null credentials.
 */
namespace MiviNor.CommonMobile.Interfaces
{
    public class ProxyAuthenticationResult
    {
        public string Username { get; private set; }
        public string Password { get; private set; }
        public bool Canceled { get; private set; }

        public static ProxyAuthenticationResult Cancel()
        {
            // The object initializer runs after the constructor, so it overrides Canceled = false.
            return new ProxyAuthenticationResult(null, null) { Canceled = true };
        }
        
        public ProxyAuthenticationResult(string username, string password)
        {
            Username = username;
            Password = password;
            Canceled = false;
        }
    }
}
