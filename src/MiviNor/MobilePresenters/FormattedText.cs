/*
 * A text made of TextElement pieces that can be enumerated, indexed and converted to and from
 * string. As a string, it is the Text of each piece joined with no separator.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace MiviNor.MobilePresenters
{
    public class FormattedText : IEnumerable<TextElement>
    {
        public List<TextElement> Elements { get; set; }

        public FormattedText()
        {
            Elements = new List<TextElement>();
        }

        /// <summary>
        /// Null arguments are dropped, so a null string that passes through TextElement's implicit
        /// conversion adds nothing.
        /// </summary>
        public FormattedText(params TextElement[] args)
        {
            Elements = new List<TextElement>();
            foreach (var e in args)
            {
                if (e != null)
                {
                    Elements.Add(e);
                }
            }
        }

        public override string ToString()
        {
            var buffer = new StringBuilder();
            foreach (var element in Elements)
            {
                buffer.Append(element.Text);
            }
            return buffer.ToString();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// A null FormattedText converts to null rather than to an empty string.
        /// </summary>
        public static implicit operator string(FormattedText formattedText)
        {
            if (formattedText == null)
            {
                return null;
            }
            return formattedText.ToString();
        }

        /// <summary>
        /// The conversion goes through the params constructor, so a null string gives an empty
        /// FormattedText; (string)(FormattedText)(string)null is therefore the empty string.
        /// </summary>
        public static implicit operator FormattedText(string text)
        {
            return new FormattedText(text);
        }

        public TextElement this[int i] => Elements[i];

        public IEnumerator<TextElement> GetEnumerator()
        {
            return ((IEnumerable<TextElement>)Elements).GetEnumerator();
        }
    }
}
