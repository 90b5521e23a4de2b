namespace MiviNor.Enumerations.Iso
{
    /// <summary>
    /// This class provides text descriptions for enumerations. If you need a description,
    /// simply call the Description method as shown in this example:
    /// EnumDescription.Description(colleagueId.Status)
    /// </summary>
    public static class EnumDescription
    {
        #region ImageType Descriptions

        /// <summary>
        /// Only Main and Detail get labels. Any other value, including a cast integer, returns
        /// "Unknown".
        /// </summary>
        public static string Description(this ImageType enumeration)
        {
            var enValue = "Unknown";
            switch(enumeration)
            {
                case ImageType.Main: enValue = "Main image"; break;
                case ImageType.Detail: enValue = "Detail for a part of the main image"; break;
            }
            return enValue;
        }

        #endregion
    }
}
