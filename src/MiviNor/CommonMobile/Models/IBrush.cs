namespace MiviNor.CommonMobile.Models
{
    /// <summary>
    /// A fill the platform views paint: a SolidColor or a LinearGradient.
    /// </summary>
    public interface IBrush
    {
    }
}
