namespace MiviNor.Client.Infrastructure.Converters
{
    /// <summary>
    /// Base of the value converters of the views.
    /// </summary>
    public abstract class BaseConverter
    {
    }
}
