/*
 * Marker attribute with no members or data of its own.
 */
using System;

namespace System.Diagnostics
{
    public class UserScopedSettingAttribute : Attribute
    {
    }
}
