namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// Each art kind has a base, Large and Small form, for example ArtTool 4, 5 and 6.
	/// </summary>
	public enum NodeImageType
	{
        Undefined = 0,
        PrimaryImage = 1,
        PrimaryImageSmall = 2,
        PrimaryImageLarge = 3,
        ArtTool = 4,
        ArtToolLarge = 5,
        ArtToolSmall = 6,
        ArtISO = 7,
        ArtISOLarge = 8,
        ArtISOSmall = 9,
        /// <summary>
        /// ArtISOCell adds a fourth ISO image set.
        /// </summary>
        ArtISOCell = 10,
        ArtISOCellLarge = 11,
        ArtISOCellSmall = 12,
        ArtCallout = 13,
        ArtCalloutLarge = 14,
        ArtCalloutSmall = 15,
    }
}
