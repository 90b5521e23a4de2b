/*
 * A TextElement that also carries a font weight and size; when omitted, the weight is Normal and
 * the size is 0.
 */
namespace MiviNor.MobilePresenters
{
	public class FormattedTextElement : TextElement
	{
		#region Properties

		public int FontSize { get; set; }
		public FontWeight FontWeight { get; set; }

		#endregion

		#region Construction

        public FormattedTextElement(string text, FontWeight fontWeight = FontWeight.Normal, int fontSize = 0) : base(text)
		{
			FontWeight = fontWeight;
			FontSize = fontSize;
		}

		#endregion
	}
}
