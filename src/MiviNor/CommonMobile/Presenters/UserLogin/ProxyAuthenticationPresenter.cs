/*
 * Empty presenter with an empty nested Model class; neither has any members.
 */
namespace MiviNor.CommonMobile.Presenters.UserLogin
{
    public class ProxyAuthenticationPresenter
    {

        public class Model
        {
            
        }
    }
}
