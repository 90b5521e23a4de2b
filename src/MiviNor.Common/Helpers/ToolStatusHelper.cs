/*
 * Classifies a ToolStatus by comparing its integer value with Active, Obsolete or Unavailable.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.Helpers {
	public class ToolStatusHelper {
		public static bool IsActive(ToolStatus toolStatus) {
			return (int)ToolStatus.Active == (int)toolStatus;
		}

		public static bool IsNotActive(ToolStatus toolStatus) {
			// Any status other than Obsolete, Unavailable or Active makes both this method and
			// IsActive return false.
			return (int)ToolStatus.Obsolete == (int)toolStatus || (int)ToolStatus.Unavailable == (int)toolStatus;
		}

		public static bool IsObsolete(ToolStatus toolStatus) {
			return (int)ToolStatus.Obsolete == (int)toolStatus;
		}

		public static bool IsUnavailable(ToolStatus toolStatus) {
			return (int)ToolStatus.Unavailable == (int)toolStatus;
		}
	}
}
