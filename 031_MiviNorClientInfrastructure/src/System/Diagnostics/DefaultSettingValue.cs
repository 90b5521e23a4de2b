using System;

namespace System.Diagnostics
{
    public class DefaultSettingValue : Attribute
    {
        /// <summary>
        /// The default string is discarded, and the settings indexer never uses it.
        /// </summary>
        public DefaultSettingValue(string str)
        {
        }
    }
}
