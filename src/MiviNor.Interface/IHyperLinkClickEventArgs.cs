/*
 * Click data for a notification hyperlink: a parameter, the hyperlink type, and a settable dialog
 * action.
 */
using System;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    public interface IHyperLinkClickEventArgs
    {
        object Parameter { get; }
        NotificationMessageHyperlinkEventType HyperlinkType { get; }
        Action OnClickDialogAction { get; set; }
    }
}
