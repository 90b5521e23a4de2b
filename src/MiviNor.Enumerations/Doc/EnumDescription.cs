/*
 * Extension methods that turn Access and DocumentAction values into readable English text, one
 * Description overload per enum type. Each overload starts from "Unknown", lets a switch overwrite
 * it for the listed members, then returns it. A value with no case therefore never throws and
 * comes back as "Unknown".
 */
namespace MiviNor.Enumerations.Doc
{
    public static class EnumDescription
    {
        /// <summary>
        /// Returns descriptive text for an Access value. The strings differ in form: some are full
        /// sentences ending in a period and some are single words, so treat them as display text
        /// rather than something to parse or compare.
        /// </summary>
        public static string Description(this Access enumeration)
        {
            // This fallback is kept when no case matches, for example an integer cast to Access
            // that names no member.
            string retVal = "Unknown";

            switch (enumeration)
            {
                case Access.Undefined:
                    {
                        retVal = "Undefined";
                        break;
                    }
                case Access.Sessionless:
                    {
                        retVal = "Sessionless (No Session Required)";
                        break;
                    }
                case Access.Anonymous:
                    {
                        retVal = "An anonymous Session";
                        break;
                    }
                case Access.AnyUser:
                    {
                        retVal = "Any session with a user logged in.";
                        break;
                    }
                case Access.OwnerAndWorkgroup:
                    {
                        retVal = "Access is granted to the owner and to any users in the owner's workgroup(s) (if any).";
                        break;
                    }
                case Access.Owner:
                    {
                        retVal = "Owner only.";
                        break;
                    }
                case Access.ServerInternal:
                    {
                        retVal = "Access is granted only to the server for internal use.";
                        break;
                    }

            }

            return retVal;
        }

        /// <summary>
        /// Follows the same pattern as the Access overload. ClientDownload is the only
        /// DocumentAction whose text differs from its member name; the other four return their own
        /// names.
        /// </summary>
        public static string Description(this DocumentAction enumeration)
        {
            string retVal = "Unknown";

            switch (enumeration)
            {
                case DocumentAction.Undefined:
                    {
                        retVal = "Undefined";
                        break;
                    }
                case DocumentAction.Upload:
                    {
                        retVal = "Upload";
                        break;
                    }
                case DocumentAction.Download:
                    {
                        retVal = "Download";
                        break;
                    }
                case DocumentAction.ClientDownload:
                    {
                        retVal = "Download directly to the client.";
                        break;
                    }
                case DocumentAction.Delete:
                    {
                        retVal = "Delete";
                        break;
                    }
            }
            return retVal;
        }
    }
}
