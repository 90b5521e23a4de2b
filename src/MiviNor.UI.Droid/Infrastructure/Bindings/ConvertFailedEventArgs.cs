/*
 * Carries the message text of a failed value conversion.
 */
namespace MiviNor.UI.Droid.Infrastructure.Bindings
{
    public class ConvertFailedEventArgs
    {
        public ConvertFailedEventArgs(string error)
        {
            Error = error;
        }

        public string Error { get; set; }
    }
}
