/*
 * Stores two user settings behind one shared instance and decides when the reorder toast shows; a
 * true result also writes the shown time.
 */
using System.Configuration;
namespace MiviNor.MobilePresenters
{
    public class MobileSettings : ApplicationSettingsBaseMobile
    {
        /// <summary>
        /// Created once when the type initializes; Instance returns this same object every time.
        /// </summary>
        private static MobileSettings defaultInstance = new MobileSettings();
        public static MobileSettings Instance
        {
            get
            {
                return defaultInstance;
            }
        }
        public System.DateTime ReorderToastLastShown
        {
            get
            {
                // A missing value reads as MinValue, so the first check always finds more than two
                // days elapsed.
                System.DateTime? lastShown = (System.DateTime?)this["ReorderToastLastShown"];
                if (!lastShown.HasValue)
                {
                    return System.DateTime.MinValue;
                }
                return lastShown.Value;
            }
            set
            {
                this["ReorderToastLastShown"] = value;
            }
        }
        public bool DragAndDropUsed
        {
            get
            {
                // A missing value reads as false.
                return ((bool?)this["DragAndDropUsed"]).GetValueOrDefault();
            }
            set
            {
                this["DragAndDropUsed"] = value;
            }
        }

        /// <summary>
        /// This is never true once drag and drop has been used. Example: if the toast was last
        /// shown three days ago, the call returns true and stamps the current time; a call an hour
        /// later returns false.
        /// </summary>
        public bool ShouldShowReorderToast()
        {
            if (DragAndDropUsed)
            {
                return false;
            }

            if (System.DateTime.Now.Subtract(ReorderToastLastShown) > System.TimeSpan.FromDays(2))
            {
                ReorderToastLastShown = System.DateTime.Now;
                return true;
            }

            return false;
        }
    }
}
