using System;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Handed to a HyperLinkFormat as its parameter: the kind of link clicked and the object the
    /// click action works on.
    /// </summary>
    public class HyperLinkClickEventArgs : IHyperLinkClickEventArgs
    {
        public object Parameter { get; private set; }
        public NotificationMessageHyperlinkEventType HyperlinkType { get; private set; }
        public Action OnClickDialogAction { get; set; }

        public HyperLinkClickEventArgs(NotificationMessageHyperlinkEventType hyperlinkType, object parameter = null)
        {
            HyperlinkType = hyperlinkType;
            Parameter = parameter;
        }
    }
}
