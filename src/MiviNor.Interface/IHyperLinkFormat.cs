/*
 * Text format that adds a parameter and a settable navigate action taking an object.
 */
using System;

namespace MiviNor.Interface
{
    public interface IHyperLinkFormat : ITextFormat
    {
        Action<object> HypeLinkNavigateAction { get; set; }
        object Parameter { get; }
    }
}
