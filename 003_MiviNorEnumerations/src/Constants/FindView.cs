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
        Tile = 5,
        List = 6,
        HierarchyView = 7,
        RankView = 8,
        Grid = 9,
        LongCardDescriptor = 10,
        SeeResults = 11,
        ChangeEntry = 12,
        Search = 13,
        Smart = 14,
    }
}
