/*
 * Provides minimal System.Windows types, chiefly an Application whose Current instance is created
 * on first access and carries a string-keyed Properties dictionary.
 */
using System.Collections.Generic;

namespace System.Windows
{
    public class DependencyPropertyChangedEventArgs
    {
        public object NewValue { get; set; }
    }

    public class FrameworkElement
    {
    }

    public class Application
    {
        public Application()
        {
            Properties = new Dictionary<string, object>();
        }

        private static Application current;

        public static Application Current
        {
            // Created on first read, then reused; instances built with new elsewhere are separate
            // from this one.
            get { return current ?? (current = new Application()); }
        }

        public Dictionary<string, object> Properties { get; set; }

        /// <summary>
        /// Has no body, so nothing is shut down.
        /// </summary>
        public void Shutdown()
        {
        }

        public class ResourceAssembly
        {
            public static string Location { get; set; }
        }
    }
}
