using System.Windows.Controls;

namespace MiviNor.WPFControls.Controls
{
    /// <summary>
    /// Text box for an e-mail address; its suggestions come from its binding and style.
    /// </summary>
    public class AutoCompleteTextBox : TextBox
    {
    }
}
