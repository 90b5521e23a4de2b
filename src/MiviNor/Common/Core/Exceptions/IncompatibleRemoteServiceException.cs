/*
 * Exception type derived directly from Exception, with only the parameterless and message
 * constructors.
 */
using System;
namespace MiviNor.Common.Core.Exceptions
{
	public class IncompatibleRemoteServiceException : Exception
	{
		public IncompatibleRemoteServiceException()
		{
		}

		public IncompatibleRemoteServiceException(string message)
			: base(message)
		{
		}
	}
}
