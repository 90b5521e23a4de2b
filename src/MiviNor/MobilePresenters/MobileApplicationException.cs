/*
 * An exception type that carries only a message, with no inner exception.
 */
using System;

namespace MiviNor.MobilePresenters
{
    public class MobileApplicationException : Exception
    {
        public MobileApplicationException(string message)
            : base(message)
        {
            
        }
    }
}
