/*
 * Defines a plain exception derived directly from System.Exception, offering only parameterless
 * and message-only constructors.
 */
using System;

namespace MiviNor.Common.Exceptions
{
    public class IncompatibleRemoteServiceException : Exception
    {
        #region Constructors

        public IncompatibleRemoteServiceException()
            : base()
        {
        }

        public IncompatibleRemoteServiceException(string message)
            : base(message)
        {
        }
        #endregion
    }
}
