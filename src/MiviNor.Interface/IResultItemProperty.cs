/*
 * Settable named value for a result item, with caption, visibility, a localization flag and a unit
 * property name.
 */
namespace MiviNor.Interface
{
    public interface IResultItemProperty
    {
        string Name { get; set; }

        bool IsVisible { get; set; }

        object Value { get; set; }

        string Caption { get; set; }

        bool HasLocalizationInfo { get; set; }

        string UnitProperty { get; set; }
    }
}
