/*
 * Holds a text string set once at construction and exposed read-only.
 */
using System;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class TextFormat : ITextFormat
    {
        public string Text { get; private set; }

        public TextFormat(String text)
        {
            Text = text;
        }
    }
}
