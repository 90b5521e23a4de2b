/*
 * Generic BaseException subclass that carries an evidence object of type T with the message; it
 * never has an inner exception and always logs as Error.
 */
#region using

#endregion

namespace MiviNor.Common.Core.Exceptions
{
	public class EvidenceSupportedException<T>: BaseException
	{
		public T Evidence { get; protected set; }

		public EvidenceSupportedException(T evidence, string message, string optEndUsermessage = null)
			: base(message, optEndUsermessage: optEndUsermessage, innerException: null,
				logMessageType: Enumerations.Constants.LogMessageType.Error)
		{
			Evidence = evidence;
		}
	}
}
