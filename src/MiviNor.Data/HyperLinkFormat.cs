using System;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Text shown as a link; HypeLinkNavigateAction is run with Parameter when the link is used.
    /// </summary>
    public class HyperLinkFormat : TextFormat, IHyperLinkFormat
    {
        public Action<object> HypeLinkNavigateAction { get; set; }
        public object Parameter { get; private set; }

        public HyperLinkFormat(string text, Action<object> hypeLinkNavigateAction, object parameter = null)
            : base(text)
        {
            HypeLinkNavigateAction = hypeLinkNavigateAction;
            Parameter = parameter;
        }
    }
}
