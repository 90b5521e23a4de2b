/*
 * Builds an application/x-www-form-urlencoded request body from key/value pairs as a
 * ByteArrayContent. The constructor hands the pairs to EncodeContent, which joins them as
 * key=value with '&'. Each side is escaped by SerializeValue through EscapeLongString, which
 * splits text into chunks so that strings longer than a single Uri.EscapeDataString call accepts
 * can still be escaped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace MiviNor.MobilePresenters
{
    public class FormUrlEncodedContentFixForLongParameters : ByteArrayContent
    {
        public FormUrlEncodedContentFixForLongParameters(IEnumerable<KeyValuePair<string, string>> nameValueCollection)
            : base(EncodeContent(nameValueCollection))
        {
            // Set here because the base constructor receives only the bytes.
            Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
        }

        private static byte[] EncodeContent(IEnumerable<KeyValuePair<string, string>> nameValueCollection)
        {
            // A null collection throws; an empty one gives a zero-length body.
            if (nameValueCollection == null)
            {
                throw new ArgumentNullException("nameValueCollection");
            }

            // Encode and concatenate data
            List<byte> dataBytes = new List<byte>();
            foreach (KeyValuePair<string, string> pair in nameValueCollection)
            {
                // '&' goes before every pair except the first; the first pair always writes at
                // least '=', so Count is nonzero after it.
                if (dataBytes.Count != 0)
                {
                    dataBytes.Add((byte) '&');
                }

                // Escape the key before encoding
                byte[] keyBytes = SerializeValue(pair.Key);
                // A null key or value writes nothing, but '=' is still written, so ("b", null)
                // encodes as "b=".
                if (keyBytes != null)
                {
                    dataBytes.AddRange(keyBytes);
                }

                dataBytes.Add((byte) '=');

                // Escape the value before encoding
                byte[] valueBytes = SerializeValue(pair.Value);
                if (valueBytes != null)
                {
                    dataBytes.AddRange(valueBytes);
                }
            }

            return dataBytes.ToArray();
        }

        private static byte[] SerializeValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            // EscapeDataString emits %20 for a space, which form encoding writes as '+', so "x y"
            // becomes "x+y".
            value = EscapeLongString(value).Replace("%20", "+");

            // Escaped output contains only ASCII characters, so ASCII encoding loses nothing.
            return Encoding.ASCII.GetBytes(value);
        }

        // Uri.EscapeDataString() has character limit of 32766 characters.  That is why we have to
        // use our own method which escapes the text in chunks of that size.
        private static string EscapeLongString(string text)
        {
            StringBuilder result = new StringBuilder();
            int currentPosition = 0;

            while (currentPosition < text.Length)
            {
                // Example: 70000 characters are escaped as chunks of 32766, 32766 and 2468. An
                // empty string skips the loop and yields an empty result.
                result.Append(Uri.EscapeDataString(text.Substring(currentPosition, Math.Min(32766, text.Length - currentPosition))));
                currentPosition += 32766;
            }

            return result.ToString();
        }
    }
}
