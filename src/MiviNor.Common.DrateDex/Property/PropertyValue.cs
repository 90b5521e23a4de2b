/*
 * Holds one named property value as a double, a long or a string, tagged with the kind set last.
 * Each write-only setter stores its value and moves the tag. The TryGetValue overloads read a
 * stored slot back whatever the tag is, while the explicit casts and ToString use the tag to pick
 * which slot to return. A value can also be filled from an IObjectPropertyValue, which chooses the
 * kind from the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MiviNor.DataContractsInterface;

namespace MiviNor.Common.DrateDex.Property
{
    public class PropertyValue
    {
        /// <summary>
        /// String, Int and Double are aliases that share the values of CharString, LongInteger and
        /// DoubleReal, so checks against the main names also match the aliases.
        /// </summary>
        public enum Type
        {
            Undefined,
            DoubleReal,
            LongInteger,
            CharString,
            DateTime,
            String = CharString,
            Int = LongInteger,
            Double = DoubleReal
        }

        /// <summary>
        /// Each kind has its own slot, and a setter clears none of the others. After setting a long
        /// and then a double, the tag is DoubleReal, yet TryGetValue(out long?) still succeeds.
        /// </summary>
        private Type _type = Type.Undefined;
        private double? _dblValue;
        private string _strValue;
        private long? _longInt;
        public string Name { get; set; }

        public double DoubleValue
        {
            set
            {
                _type = Type.DoubleReal;
                _dblValue = value;
            }
        }

        public string StringValue
        {
            set
            {
                _type = Type.CharString;
                _strValue = value;
            }
        }

        public long LongIntegerValue
        {
            set
            {
                _type = Type.LongInteger;
                _longInt = value;
            }
        }

        public Type PropertyType
        {
            get
            {
                return _type;
            }
        }

        public PropertyValue()
        {
        }

        /// <summary>
        /// A string source wins. Otherwise the number is converted to long and then to double, and
        /// each failure is swallowed. When both conversions succeed, the double setter runs last,
        /// so 42 ends with tag DoubleReal and both slots filled. With neither value set on the
        /// source, the tag stays Undefined.
        /// </summary>
        public PropertyValue(IObjectPropertyValue objVal)
        {
            if (objVal.StringValue != null)
                StringValue = objVal.StringValue;
            else if (objVal.NumericValue != null)
            {
                try
                {   // Try Integer first because it wouldn't throw exceptions otherwise...
                    long tempIntVal = Convert.ToInt64(objVal.NumericValue);
                    LongIntegerValue = tempIntVal;
                }
                catch { /* Ignore the error */ }
                try
                {
                    double tempDblVal = Convert.ToDouble(objVal.NumericValue);
                    DoubleValue = tempDblVal;
                }
                catch { /* Ignore the error */ }
            }
        }

        /// <summary>
        /// Requires the LongInteger tag and a stored long, and throws otherwise. Convert.ToInt32
        /// then throws OverflowException for a long outside the int range, such as 3000000000.
        /// </summary>
        public static explicit operator int?(PropertyValue propVal)
        {
            int? retVal = null;
            long? intVal = null;

            if (propVal.PropertyType != Type.LongInteger)
                throw new ArgumentException("Mismatch type, property value is not a LongInteger", "propVal.PropertyType");
            else if (!propVal.TryGetValue(out intVal))
              throw new ArgumentNullException("Property value has not been set", "propVal.LongIntegerValue");

            retVal = Convert.ToInt32(intVal);

            return retVal;
        }

        /// <summary>
        /// Checks the tag and the slot the same way as the int? cast, but for CharString; the
        /// double? cast below does the same for DoubleReal.
        /// </summary>
        public static explicit operator string(PropertyValue propVal)
        {
            string retVal = null;

            if (propVal.PropertyType != Type.CharString)
                throw new ArgumentException("Mismatch type, property value is not a string", "propVal.PropertyType");
            else if (!propVal.TryGetValue(out retVal))
                throw new ArgumentNullException("Property value has not been set", "propVal.StringValue");

            return retVal;
        }

        public static explicit operator double?(PropertyValue propVal)
        {
            double? retVal = null;

            if (propVal.PropertyType != Type.DoubleReal)
                throw new ArgumentException("Mismatch type, property value is not a double", "propVal.PropertyType");
            else if (!propVal.TryGetValue(out retVal))
                throw new ArgumentNullException("Property value has not been set", "propVal.DoubleValue");

            return retVal;
        }

        /// <summary>
        /// Reads the double slot whatever the tag is, and gives false with null when that slot was
        /// never set.
        /// </summary>
        public bool TryGetValue(out double? dblValue)
        {
            bool retValueSet = false;

            dblValue = null;
            if (_dblValue != null)
            {
                dblValue = _dblValue;
                retValueSet = true;
            }

            return retValueSet;
        }

        public bool TryGetValue(out string strValue)
        {
            bool retValueSet = false;

            strValue = null;
            if (_strValue != null)
            {
                strValue = _strValue;
                retValueSet = true;
            }

            return retValueSet;
        }

        public bool TryGetValue(out long? longIntValue)
        {
            bool retValueSet = false;

            longIntValue = null;
            if (_longInt != null)
            {
                longIntValue = _longInt;
                retValueSet = true;
            }

            return retValueSet;
        }

        /// <summary>
        /// Returns null for Undefined, for DateTime, or when the tagged slot is empty. Numbers are
        /// formatted by Convert.ToString in the current culture, so 1.5 may appear as 1,5.
        /// </summary>
        public override string ToString()
        {
            string retVal = null;

            long? longIntVal;
            double? dblVal;

            switch (PropertyType)
            {
                case PropertyValue.Type.CharString:
                    string strVal;
                    if (TryGetValue(out strVal))
                        retVal = Convert.ToString(strVal);
                    break;
                case PropertyValue.Type.DoubleReal:
                    if (TryGetValue(out dblVal))
                        retVal = Convert.ToString(dblVal);
                    break;
                case PropertyValue.Type.LongInteger:
                    if (TryGetValue(out longIntVal))
                        retVal = Convert.ToString(longIntVal);
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Lists the names of T's public static fields, including inherited ones. For an enum that
        /// means every member name, so PropertyValue.Type yields eight names, with the aliases
        /// listed separately.
        /// </summary>
        public static List<string> FixedValuesOf<T>()
        {
            return typeof(T).GetFields(BindingFlags.FlattenHierarchy | BindingFlags.Public | BindingFlags.Static).Select(fi => fi.Name).ToList();
        }
    }
}
