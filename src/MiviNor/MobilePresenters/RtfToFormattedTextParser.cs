/*
 * Turns RTF-style text into FormattedText by replacing \line with newlines and splitting at \b0
 * and \b. Even-indexed parts are normal and odd-indexed parts bold.
 */
namespace MiviNor.MobilePresenters
{
	public class RtfToFormattedTextParser
	{
		public FormattedText Parse(string rtf)
		{
			var parts = rtf
					// Replace line-breaks
					.Replace(@"\line" + System.Environment.NewLine, System.Environment.NewLine)
					.Replace(@"\line", System.Environment.NewLine)
					// Split into bold/none-bold text
					.Split(new[] {@"\b0", @"\b"}, System.StringSplitOptions.None);

			var result = new FormattedText();
			for(var i = 0; i < parts.Length; i++)
			{
				var text = parts[i];
				// Empty parts are skipped but still count toward parity: \bX splits into an empty
				// part and X, so X is bold.
				if(!string.IsNullOrEmpty(text))
				{
					var fontWeight = i % 2 == 0 ? FontWeight.Normal : FontWeight.Bold;
                    result.Elements.Add(new FormattedTextElement(text, fontWeight));
				}
			}

			return result;
		}
	}
}
