/*
 * Base exception that pairs a technical message with an end-user message and a log severity. Both
 * constructors pass the message and inner exception to Exception. They take the caller's end-user
 * text, or, when it is null or empty, build one with GenerateDefaultEndUserMessage from the
 * exception's runtime type name and message. The two constructors differ only in whether the inner
 * exception comes before or after the end-user message.
 */
#region using
using System;
using System.Text;
using MiviNor.Enumerations.Constants;
#endregion

namespace MiviNor.Common.Core.Exceptions
{
	/// <summary>
	/// This exception class is intended to be the base class for exceptions throughout the application.
	/// </summary>
	public class BaseException : Exception
	{
		public LogMessageType LogMessageType { get; protected set; }

		public string EndUserMessage { get; protected set; }

		public BaseException(string message, string optEndUsermessage = null,
			Exception innerException = null, LogMessageType logMessageType = LogMessageType.Error)
			: base(message, innerException)
		{
			// The default is built from this instance after base construction, so Message is
			// already set. GetType() gives the runtime subclass name, as in the summary example
			// below.
			if (string.IsNullOrEmpty(optEndUsermessage))
			{
				EndUserMessage = GenerateDefaultEndUserMessage(this);
			}
			else
			{
				EndUserMessage = optEndUsermessage;
			}
			LogMessageType = logMessageType;
		}

		public BaseException(string message, Exception innerEx, string optEndUsermessage = null,
			 LogMessageType logMessageType = LogMessageType.Error)
			: base(message, innerEx)
		{
			if (string.IsNullOrEmpty(optEndUsermessage))
			{
				EndUserMessage = GenerateDefaultEndUserMessage(this);
			}
			else
			{
				EndUserMessage = optEndUsermessage;
			}
			LogMessageType = logMessageType;
		}

		/// <summary>
		/// Example: "MiviNorWebSessionException:  Session ended".
		/// </summary>
		public static string GenerateDefaultEndUserMessage(Exception ex)
		{
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.Append(ex.GetType().Name);
			strBuilder.Append(":  ");

			var typedArgExp = ex as ArgumentException;
			// The parameter name is inserted only for ArgumentException types whose Message does
			// not already contain it, so it is never written twice.
			if (typedArgExp != null && !string.IsNullOrEmpty(typedArgExp.ParamName)
				&& !ex.Message.Contains(typedArgExp.ParamName))
			{
				strBuilder.Append("'" + typedArgExp.ParamName + "', ");
			}

			strBuilder.Append(ex.Message);

			return strBuilder.ToString();
		}
	}
}
