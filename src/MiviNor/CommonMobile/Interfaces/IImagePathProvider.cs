/*
 * Maps an image, given as a string or a nullable int, to a path for the given brand.
 */
namespace MiviNor.CommonMobile.Interfaces
{
    using MiviNor.Enumerations.Enum;

    public interface IImagePathProvider
    {
        string GetImagePath(string image, Brand brand);

        string GetImagePath(int? image, Brand brand);

    }
}
