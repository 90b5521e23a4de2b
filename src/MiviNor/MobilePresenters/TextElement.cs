/*
 * A plain text piece; converting a null string gives a null element, which FormattedText drops.
 */
namespace MiviNor.MobilePresenters
{
	public class TextElement
	{
        public string Text { get; set; }

		public TextElement(string text)
		{
			Text = text;
		}

		public static implicit operator TextElement(string text)
		{
			if (text == null)
			{
				return null;
			}
			return new TextElement(text);
		}
	}
}
