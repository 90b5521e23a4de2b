using MiviNor.Enumerations.User;

namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates the core information related to a "My Workshop" selector tab.
    /// </summary>
    public interface IMyWorkshopFilterInfo
    {
        /// <summary>
        /// Tab identifier and display text, plus the library type and string value used for
        /// filtering.
        /// </summary>
        int Id { get;  }
        string DisplayText { get;  }
        ToolLibraryType ToolLibraryType { get; }
        string FilterStringCompareValue { get;  }
    }
}
