namespace System.Waf.Applications
{
    /// <summary>Base class for the controllers.</summary>
    public abstract class Controller
    {
    }
}
