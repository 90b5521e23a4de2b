/*
 * Marker attribute whose constructor accepts a default value string but stores nothing.
 */
using System;

namespace System.Diagnostics
{
    public class DefaultSettingValueAttribute : Attribute
    {
        public DefaultSettingValueAttribute(string str)
        {
        }
    }
}
