/*
 * Holds one value that is a double, a long integer or a string, with PropertyType tagging the kind
 * last set through a write-only setter. Values are read back through TryGetValue overloads, which
 * look only at the field of the requested kind. They can also be read through explicit casts,
 * which check the tag first and then call TryGetValue. The constructor copies a value from an
 * IObjectPropertyValue, and ToString formats whichever kind the tag names. FixedValuesOf lists a
 * type's public static field names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using MiviNor.DataContractsInterface;

namespace MiviNor.Common.Property
{
    public class PropertyValue
    {
        public string Name { get; set; }

        /// <summary>
        /// Starts as Undefined and changes only in the three setters.
        /// </summary>
        private Type _type = Type.Undefined;

        private double? _dblValue = null;
        /// <summary>
        /// Each setter sets the tag and its own field but never clears the other two. After setting
        /// a double and then a string, the tag says CharString while TryGetValue(out double?) still
        /// returns the old double.
        /// </summary>
        public double DoubleValue
        {
            set
            {
                this._type = Type.DoubleReal;
                this._dblValue = value;
            }
        }

        private string _strValue = null;
        public string StringValue
        {
            set
            {
                this._type = Type.CharString;
                this._strValue = value;
            }
        }

        private long? _longInt = null;
        public long LongIntegerValue
        {
            set
            {
                this._type = Type.LongInteger;
                this._longInt = value;
            }
        }

        public Type PropertyType { get { return this._type; } }

        public enum Type
        { Undefined = 0, DoubleReal = 1, LongInteger = 2, CharString = 3 };

        public PropertyValue() { }

        /// <summary>
        /// A non-null string wins and returns early. Otherwise the number is tried as a long and
        /// then as a double, and each failed conversion is swallowed. When both succeed, the double
        /// setter runs last, so the tag ends as DoubleReal while the long field stays filled. If
        /// both inputs are null, the tag stays Undefined.
        /// </summary>
        public PropertyValue(IObjectPropertyValue objVal)
        {
            if (objVal.StringValue != null)
            {
                this.StringValue = objVal.StringValue;
                return;
            }

            if (objVal.NumericValue != null)
            {
                try
                {
                    var longVal = Convert.ToInt64(objVal.NumericValue);
                    this.LongIntegerValue = longVal;
                }
                catch
                {
                }
                try
                {
                    var dblVal = Convert.ToDouble(objVal.NumericValue);
                    this.DoubleValue = dblVal;
                }
                catch
                {
                }
            }
        }

        #region explicit type conversion operators

        /// <summary>
        /// Throws ArgumentException unless the tag is LongInteger, and ArgumentNullException when
        /// no long is stored. A long outside the int range makes Convert.ToInt32 throw
        /// OverflowException.
        /// </summary>
        public static explicit operator int ? (PropertyValue propVal)
        {
            int? ret = null;
            long? longInt = null;

            if (propVal.PropertyType != Type.LongInteger)
            {
                throw new System.ArgumentException("Mismatch type, property value is not a LongInteger", "propVal.PropertyType");
            }
            else
            {
                if (!propVal.TryGetValue(out longInt))
                {
                    throw new System.ArgumentNullException("Property value has not been set", "propVal.LongIntegerValue");
                }
            }

            ret = Convert.ToInt32(longInt);

            return ret;
        }

        /// <summary>
        /// Follows the same tag-then-value checks as the int cast, with no conversion step.
        /// </summary>
        public static explicit operator string(PropertyValue propVal)
        {
            string retStr = null;

            if (propVal.PropertyType != Type.CharString)
            {
                throw new System.ArgumentException("Mismatch type, property value is not a string", "propVal.PropertyType");
            }
            else
            {
                if (!propVal.TryGetValue(out retStr))
                {
                    throw new System.ArgumentNullException("Property value has not been set", "propVal.StringValue");
                }

            }

            return retStr;
        }

        public static explicit operator double ? (PropertyValue propVal)
        {
            double? ret = null;

            if (propVal.PropertyType != Type.DoubleReal)
            {
                throw new System.ArgumentException("Mismatch type, property value is not a double", "propVal.PropertyType");
            }
            else
            {
                if (!propVal.TryGetValue(out ret))
                {
                    throw new System.ArgumentNullException("Property value has not been set", "propVal.DoubleValue");
                }
            }

            return ret;
        }

        #endregion


        #region try get values

        /// <summary>
        /// Each TryGetValue overload reads its own field regardless of PropertyType, and returns
        /// false with a null result when that field was never set.
        /// </summary>
        public bool TryGetValue(out double? dblValue)
        {
            var ret = false;
            dblValue = null;

            if (this._dblValue != null)
            {
                dblValue = this._dblValue;
                ret = true;
            }

            return ret;
        }

        public bool TryGetValue(out string strValue)
        {
            var ret = false;
            strValue = null;

            if (this._strValue != null)
            {
                strValue = this._strValue;
                ret = true;
            }

            return ret;
        }

        public bool TryGetValue(out long? longIntValue)
        {
            var ret = false;
            longIntValue = null;

            if (this._longInt != null)
            {
                longIntValue = this._longInt;
                ret = true;
            }

            return ret;
        }

        #endregion

        /// <summary>
        /// Returns null when the tag is Undefined or the tagged field is empty. Numbers go through
        /// Convert.ToString with the current culture, so 1.5 may appear as '1,5'.
        /// </summary>
        public override string ToString()
        {
            string ret = null;

            switch (this.PropertyType)
            {
                case Type.CharString:
                    string strVal;
                    if (this.TryGetValue(out strVal)) ret = Convert.ToString(strVal);
                    break;
                case Type.DoubleReal:
                    double? dblVal;
                    if (this.TryGetValue(out dblVal)) ret = Convert.ToString(dblVal);
                    break;
                case Type.LongInteger:
                    long? longVal;
                    if (this.TryGetValue(out longVal)) ret = Convert.ToString(longVal);
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Collects the public static field names of T, including those declared on base types; for
        /// an enum type these are its member names.
        /// </summary>
        public static List<string> FixedValuesOf<T>()
        {
            var fieldNames = typeof(T).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy).Select(fi => fi.Name).ToList();
            return fieldNames;
        }
    }
}
