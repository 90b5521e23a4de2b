using System;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.Core.Exceptions
{
	/// <summary>
	/// Use for exceptions that occur inside a WebService that should be converted to WebService faults
	/// and sent back to the client.
	/// </summary>
	public class MiviNorWebServiceException : BaseException
	{
		/// <summary>
		/// Mirrors the BaseException constructors and defaults, so an empty end-user message gets
		/// the generated text.
		/// </summary>
		public MiviNorWebServiceException(string message, string optEndUsermessage=null, Exception innerException = null,
			LogMessageType logMessageType = LogMessageType.Error)
			: base(message, optEndUsermessage: optEndUsermessage, innerException: innerException,
				logMessageType: logMessageType)
		{
		}

		/// <summary>
		/// Takes the inner exception second, like the matching BaseException overload.
		/// </summary>
		public MiviNorWebServiceException(string message, Exception innerEx, string optEndUserMessage = null,
			LogMessageType logMessageType = LogMessageType.Error)
			: base(message, innerEx, optEndUserMessage, logMessageType: logMessageType)
		{
		}

	}
}
