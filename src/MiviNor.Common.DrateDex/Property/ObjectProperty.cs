/*
 * Wraps a property column name so it can later be bound to its ITypedProperty. Once bound, it
 * exposes that property's id and name and formats bracketed free-form references from the id.
 * PropertyCache binds these objects through Refresh when it rebuilds its maps, so Id, PropId and
 * the ToFreeForm overloads depend on that call having happened.
 */
using System;
using System.ServiceModel;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using static MiviNor.Common.Core.ExtensionMethods;

namespace MiviNor.Common.DrateDex.Property
{
    public class ObjectProperty : IObjectProperty
    {
        /// <summary>
        /// Name given at construction. ColName falls back to it while nothing is bound, and Refresh
        /// checks every new binding against it.
        /// </summary>
        protected string _initedColName = null;
        protected ITypedProperty _typedProperty = null;

        public ITypedProperty AsTypedProperty => _typedProperty; // Will be null until 'ObjectProperty.Refresh' 
        public string ColName => (AsTypedProperty == null ? _initedColName : AsTypedProperty.ColumnName);
        /// <summary>
        /// Both id accessors yield 0 while unbound, so the implicit int and PropId conversions also
        /// give 0.
        /// </summary>
        public int Id => (_typedProperty == null ? 0 : (int)_typedProperty.PropertyId);
        public PropId PropId => (_typedProperty == null ? 0 : _typedProperty.PropertyId);

        public ObjectProperty(string colName)
        {
            this._initedColName = colName;
        }

        public bool Refresh(ITypedProperty optTypedProperty)
        {
            // A typed property whose ColumnName differs from the constructor's name, as compared
            // by EqualsIgnoreCaseOpt, is rejected, so a binding can never switch to another
            // column.
            if (optTypedProperty != null && !this._initedColName.EqualsIgnoreCaseOpt(optTypedProperty.ColumnName))
            {
                throw new ArgumentOutOfRangeException("optTypedProperty.ColumnName", "Provided optTypedProperty.ColumnName (" + optTypedProperty.ColumnName.ToLowerInvariant() + ") does not match the property column name (" + this._initedColName + ")");
            }

            // A binding cannot be cleared: null after a non-null binding throws, while null on an
            // unbound object just leaves it unbound and returns false.
            if (_typedProperty != null && optTypedProperty == null)
            {
                throw new ArgumentNullException("optTypedProperty", "Existing value was non-null, but now being set to null");
            }

            this._typedProperty = optTypedProperty;

            return this._typedProperty != null;
        }

        // Overrides
        public override string ToString()
        {
            return ColName;
        }

        // Equivalent to PropertySpec with no LanguageId, ArraySequence
        public string ToFreeForm() { return "[" + ((int)_typedProperty.PropertyId).ToStringInvariant() + "]"; }

        /// <summary>
        /// Like the parameterless form, each ToFreeForm overload reads _typedProperty directly and
        /// needs a prior successful Refresh. For id 20001 they give "[20001]", "[20001,3]" for
        /// index 3, "[20001,L]" for 'L', and the last overload adds the language after the index.
        /// </summary>
        public string ToFreeForm(int index) { return "[" + ((int)_typedProperty.PropertyId).ToStringInvariant() + "," + Convert.ToString(index) + "]"; }

        public string ToFreeForm(char lhm) { return "[" + ((int)_typedProperty.PropertyId).ToStringInvariant() + "," + lhm + "]"; }

        public string ToFreeForm(int index, LanguageId languageId) {
            return "[" + ((int)_typedProperty.PropertyId).ToStringInvariant() + "," + Convert.ToString(index) + "," + languageId + "]";
        }

        /// <summary>
        /// Uses the column name rather than the id, so it works before binding.
        /// </summary>
        public string ToFreeFormName() { return "[" + ColName + "]"; }

        // Implicit conversions to/from PropId, Int and String
        public static implicit operator string(ObjectProperty propCS) { return propCS.ColName; }
        
        public static implicit operator int(ObjectProperty propCS) { return propCS.Id; }
        
        public static implicit operator PropId(ObjectProperty propCS) { return propCS.PropId; }
    }
}
