/*
 * Extension that returns an enum value's DescriptionAttribute text, falling back to the value's
 * ToString name.
 */
using System;
using System.ComponentModel;
namespace MiviNor.Common.Core.Helpers
{
    public static class EnumDescriptionHelper
    {
        public static string GetDescription<T>(this T enumerationValue)
            where T : struct
        {
            // Any failure, including the non-enum ArgumentException thrown below, is caught, and
            // the method then returns the ToString fallback.
            try
            {
                var type = enumerationValue.GetType();
                if (!type.IsEnum)
                {
                    throw new ArgumentException("EnumerationValue must be of Enum type", "enumerationValue");
                }

                // Combined flags or undefined numbers, such as (SomeEnum)7 printing "7", match no
                // member, so they also fall back.
                var memberInfo = type.GetMember(enumerationValue.ToString());
                if (memberInfo != null && memberInfo.Length > 0)
                {
                    var attrs = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), inherit: false);

                    if (attrs != null && attrs.Length > 0)
                    {
                        return ((DescriptionAttribute)attrs[0]).Description;
                    }
                }
            }
            catch
            {
            }

            return enumerationValue.ToString();
        }
    }
}
