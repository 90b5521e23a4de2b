using System.Windows.Controls;

namespace MiviNor.WPFControls.Controls
{
    /// <summary>
    /// Button of the views' command bars; its command and look come from its binding and style.
    /// </summary>
    public class CommandButtonControl : Button
    {
    }
}
