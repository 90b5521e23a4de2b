namespace MiviNor.Enumerations.Constants
{
    /// <summary>
    /// Zero is reserved so a view that was never chosen stays detectable.
    /// </summary>
    public enum FindView
    {
        Undefined = 0,
        Tiles = 1,
        Rank = 2,
        Origin = 3,
        Item = 4,
    }
}
