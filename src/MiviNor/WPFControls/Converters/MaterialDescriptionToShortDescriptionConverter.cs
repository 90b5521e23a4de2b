namespace MiviNor.WPFControls.Converters
{
    /// <summary>
    /// Converter of material descriptions to their short form. The mobile filters only hold an
    /// instance of it; none of its conversions is called there.
    /// </summary>
    public sealed class MaterialDescriptionToShortDescriptionConverter
    {
    }
}
