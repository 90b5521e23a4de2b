namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// These values differ from the matching NodeImageType members, so convert by name.
	/// </summary>
	public enum ImageType
	{
        Undefined = 0,
        PrimaryImage = 1,
        ArtCallout = 2,
        ArtTool = 3,
        ArtISO = 4,
        ApplicationIcon = 5,
    }
}
