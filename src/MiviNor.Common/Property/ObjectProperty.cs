/*
 * Wraps a column name given at construction and later binds it to a typed property whose column
 * name must match, after which the name, numeric id and PropId all come from that typed property.
 * Until Refresh binds one, ColName returns the constructor value, Id is 0 and PropId is Unknown.
 * The ToFreeForm methods build bracketed tokens from the bound id, and implicit conversions let an
 * instance stand in for its name, id or PropId.
 */
using System;
using MiviNor;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using MiviNor.Common.Core;

namespace MiviNor.Common.Property
{
    public class ObjectProperty : IObjectProperty
    {
        /// <summary>
        /// Column name from the constructor; Refresh checks every incoming typed property against
        /// it, so it stays the fixed identity of this instance.
        /// </summary>
        protected string _initedColName;
        protected ITypedProperty _typedProperty;
        public ITypedProperty AsTypedProperty
        {
            get { return _typedProperty; }
        }
        public string ColName
        {
            get
            {
                return AsTypedProperty == null
                        ? _initedColName
                        : AsTypedProperty.ColumnName;
            }
        }
        public int Id
        {
            get
            {
                return _typedProperty == null
                        ? 0
                        : (int)_typedProperty.PropertyId;
            }
        }
        public PropId PropId
        {
            get
            {
                return _typedProperty == null
                        ? PropId.Unknown
                        : _typedProperty.PropertyId;
            }
        }

        public ObjectProperty(string colName)
        {
            _initedColName = colName;
        }

        /// <summary>
        /// Returns true when a typed property is now bound. A mismatched column name throws
        /// ArgumentOutOfRangeException and keeps the current binding. Passing null while one is
        /// bound throws, so a bound instance can never return to the unbound state. Null while
        /// still unbound is accepted and returns false.
        /// </summary>
        public bool Refresh(ITypedProperty optTypedProperty)
        {
            if (optTypedProperty != null && !_initedColName.EqualsIgnoreCaseOpt(optTypedProperty.ColumnName))
            {
                throw new ArgumentOutOfRangeException("optTypedProperty.ColumnName",
                    "Provided optTypedProperty.ColumnName (" + optTypedProperty.ColumnName.ToLowerInvariant()
                    + ") does not match the property column name (" + _initedColName + ")");
            }
            if (_typedProperty != null && optTypedProperty == null)
            {
                throw new ArgumentNullException("optTypedProperty",
                    "Existing value was non-null, but now being set to null");
            }
            _typedProperty = optTypedProperty;
            return _typedProperty != null;
        }

        public override String ToString()
        {
            return ColName;
        }
        /// <summary>
        /// Every ToFreeForm overload dereferences the bound typed property directly, so Refresh
        /// must have bound one first; with PropertyId 42, ToFreeForm(3) gives "[42,3]".
        /// </summary>
        public String ToFreeForm()
        {
            return "[" + ((int)_typedProperty.PropertyId).ToStringInvariant() + "]";
        }
        public String ToFreeForm(int index)
        {
            return "[" + ((int)_typedProperty.PropertyId).ToStringInvariant() + "," + Convert.ToString(index) + "]";
        }
        public String ToFreeForm(Char lhm)
        {
            return "[" + ((int)_typedProperty.PropertyId).ToStringInvariant() + "," + lhm.ToString() + "]";
        }
        public String ToFreeForm(int index, LanguageId languageId)
        {
            return "[" + ((int)_typedProperty.PropertyId).ToStringInvariant() + ","
                    + Convert.ToString(index) + "," + languageId.ToString() + "]";
        }
        public String ToFreeFormName()
        {
            return "[" + ColName + "]";
        }

        /// <summary>
        /// A null instance throws NullReferenceException here and in the other two conversions,
        /// since they read members without a check.
        /// </summary>
        public static implicit operator String(ObjectProperty propCS)
        {
            return propCS.ColName;
        }
        public static implicit operator int(ObjectProperty propCS)
        {
            return propCS.Id;
        }
        public static implicit operator PropId(ObjectProperty propCS)
        {
            return propCS.PropId;
        }
    }
}
