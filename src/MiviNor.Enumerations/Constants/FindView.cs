/*
 * Lists find views numbered 0 to 22, with Undefined at zero; near-synonyms such as Tiles and Tile,
 * or Rank and RankView, are distinct values, so a comparison matches only the exact member.
 */
namespace MiviNor.Enumerations.Constants
{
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
        SpreadSheetOrigin = 15,
        SpreadSheetItems = 16,
        InitialSearch = 17,
        SilverValue = 18,
        Detail = 19,
        Visual3DView = 20,
        ClassicView = 21,
        HelpMeDecide = 22,
    }
}
