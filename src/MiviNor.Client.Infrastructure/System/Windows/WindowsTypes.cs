/*
 * Declares Windows UI types inside the System.Windows namespace: a weak-event listener interface,
 * enums for message box buttons, images and results, a dependency-property changed callback, and a
 * visibility enum.
 */
namespace System.Windows
{
    public interface IWeakEventListener
    {
        bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e);
    }

    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        /// <summary>
        /// No member has the value 2, so the button values do not form a dense range.
        /// </summary>
        YesNoCancel = 3,
        YesNo = 4
    }

    public enum MessageBoxImage
    {
        None = 0,
        Hand = 16,
        Question = 32,
        Exclamation = 48,
        Asterisk = 64,
        /// <summary>
        /// Several names share one value: Hand, Stop and Error are 16, Exclamation and Warning are
        /// 48, and Asterisk and Information are 64. Converting a value back to a name therefore
        /// gives only one of its aliases.
        /// </summary>
        Stop = 16,
        Error = 16,
        Warning = 48,
        Information = 64
    }

    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }

    public delegate void PropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e);

    /// <summary>
    /// The enum is backed by a byte, so Visible, Hidden and Collapsed are 0, 1 and 2.
    /// </summary>
    public enum Visibility : byte
    {
        Visible,
        Hidden,
        Collapsed
    }
}
