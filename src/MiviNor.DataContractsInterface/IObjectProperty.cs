using System.Linq;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface
{
    /// <summary>
    /// Exposes public members for base class ObjectPropertyBase and its level-1 derivatives. This will eventually be an exhaustive interface to the functional data types
    /// which standardize on the IObjectProperty interface. The underlying values inherit from base class ObjectPropertyBase can be strong (not upcast from IObjectProperty)
    /// or weak (up cast from IObjectProperty).
    /// </summary>
    public interface IObjectProperty
    {
        /// <summary>
        /// The same property viewed as a typed property.
        /// </summary>
        ITypedProperty AsTypedProperty { get; }

        /// <summary>
        /// Database column name of the property.
        /// </summary>
        string ColName { get; }

        int Id { get; }

        PropId PropId { get; }

        /// <summary>
        /// Updates the property from the given typed property, which is optional and may be null;
        /// the result tells whether the update happened.
        /// </summary>
        bool Refresh(ITypedProperty optTypedProperty);

        /// <summary>
        /// Free-form text of the value and of the name.
        /// </summary>
        string ToFreeForm();

        string ToFreeFormName();

        string ToString();
    }
}
