using System.ComponentModel;

namespace MiviNor.Enumerations.PubCache
{
    /// <summary>
    /// Provides the missing description method for enums in .Net (.Net Standard).
    /// </summary>
    public static class EnumDescription
    {
        /// <summary>
        /// Gets the description of the <see cref="ResultMechanism"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="ResultMechanism"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this ResultMechanism enumeration)
        {
            // Values not matched below, including integer casts outside the declared members,
            // return "Unknown".
            string result = "Unknown";
            switch (enumeration)
            {
                case ResultMechanism.Undefined:
                    result = "Undefined";
                    break;
                case ResultMechanism.Direct:
                    result = "Direct";
                    break;
                case ResultMechanism.CacheId:
                    result = "CacheId";
                    break;
                case ResultMechanism.CacheIdObjectIdsOnly:
                    // This is the only text that differs from its member name. It states that the
                    // cache holds object ids only and that values are joined when read.
                    result = "CacheId for ObjectIds, values joined dynamically";
                    break;
            }
            return result;
        }
    }
}
