/*
 * Session failure that carries a Reason, a SuggestedAction for the client and optional free-text
 * details. The reason accessor methods report all three, and GetReasonDetails returns the stored
 * details.
 */
#region using
#endregion

namespace MiviNor.Common.Core.Exceptions
{
	public class MiviNorWebSessionException : BaseException, IServerExceptionReason
	{
		public enum Reason
		{
			/// <summary>
			/// Undefined is 0, so an unset value of either enum reads as Undefined.
			/// </summary>
			Undefined = 0,
			SessionEnded,
			SessionExpired,
			InvalidState,
			WebMethodDepreciated,
			WrongVersion,
			ATTEMPT_TO_END_INVALID_SESSION,
			END_SESSION_BEFORE_LOCAL_SESSION_EXISTED,
			SessionTokenNameMissing,
		}

		public enum SuggestedAction
		{
			Undefined = 0,
			BeginNewSession,
			Logoff,
			Abort,
		}

		public Reason ServerReason { get; private set; }

		public SuggestedAction ServerSuggestedAction { get; private set; }
		
		public string ReasonDetails { get; private set; }
		
		/// <summary>
		/// No inner exception or custom end-user text can be given. EndUserMessage is the generated
		/// default, such as "MiviNorWebSessionException:  Session ended", and only the severity can
		/// be chosen.
		/// </summary>
		public MiviNorWebSessionException(string message, Reason reason,
			SuggestedAction suggestedAction, string reasonDetails=null,
			Enumerations.Constants.LogMessageType logMessageType = Enumerations.Constants.LogMessageType.Error) : base(message, optEndUsermessage: null, innerException: null, logMessageType: logMessageType)
		{
			ServerReason = reason;
			ServerSuggestedAction = suggestedAction;
			ReasonDetails = reasonDetails;
		}

		public string GetReasonEnumType()
		{
			return typeof(Reason).ToString();
		}

		public string GetReasonValue()
		{
			return ServerReason.ToString();
		}

		public string GetReasonDetails()
		{
			return ReasonDetails;
		}
	}
}
