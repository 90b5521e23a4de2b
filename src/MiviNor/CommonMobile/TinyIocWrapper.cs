using TinyIoC;

namespace MiviNor.CommonMobile
{
    /// <summary>
    /// The application's IIocContainer, backed by TinyIoC.
    /// </summary>
    public class TinyIocWrapper : TinyIoCContainer
    {
    }
}
