/*
 * Minimal identity type. GetCurrent returns a new instance, so its properties keep their defaults:
 * false, false and null.
 */
namespace System.Security.Principal
{
    internal class WindowsIdentity
    {
        public bool IsAnonymous { get; internal set; }
        public bool IsAuthenticated { get; internal set; }
        public string Name { get; internal set; }

        
        internal static WindowsIdentity GetCurrent()
        {
            return new WindowsIdentity();
        }
    }
}
