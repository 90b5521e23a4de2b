/*
 * Immutable filter entry holding display text plus a library type, a numeric id and a comparison
 * string, all fixed at construction.
 */
using MiviNor.Enumerations.User;

using MiviNor.Interface;

namespace MiviNor.Data
{
    public class MyWorkshopFilterInfo : IMyWorkshopFilterInfo
    {
        /// <summary>
        /// Only displayText is required; the rest default to ToolLibraryType.None, 0 and an empty
        /// string, so a text-only entry carries no library type.
        /// </summary>
        public MyWorkshopFilterInfo(string displayText,
                                    ToolLibraryType toolLibraryType = ToolLibraryType.None, 
                                    int id = 0,
                                    string filterStringCompareValue = "")
        {
            this.DisplayText = displayText;
            this.ToolLibraryType = toolLibraryType;
            this.Id = id;
            this.FilterStringCompareValue = filterStringCompareValue;
        }

        public int Id { get;  }
        public string DisplayText { get; }
        public ToolLibraryType ToolLibraryType { get; }
        public string FilterStringCompareValue { get; }
    }
}
