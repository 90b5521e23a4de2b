/*
 * E-commerce failure that records a Reason and reports it through the reason accessor methods as
 * the nested enum's type name, the value's name and null details.
 */
#region using
using System;
using System.Text;
#endregion

namespace MiviNor.Common.Core.Exceptions
{
	public class MiviNorECommerceException : BaseException, IServerExceptionReason
	{
		public enum Reason
		{
			Unknown,
			DisabledOnTheServer,
			ECommerceProviderError,
			LoginFailed,
			Timeout,
			FailedToGetToken,
			Internal,
			NoSoldTosReturned,
			ECommerceProviderUnavailable,
			NoShipTosReturned,
			PunchoutSessionHasExpired,
			InvalidUser,
			ECommerceOperationFailure,
		}

		public Reason ServerReason { get; private set; }


		/// <summary>
		/// The inner exception is optional. EndUserMessage always falls back to the generated
		/// default because no end-user text can be passed.
		/// </summary>
		public MiviNorECommerceException(string message, Reason reason, Exception innerEx = null)
			: base(message, innerEx)
		{
			ServerReason = reason;
		}

		public string GetReasonEnumType()
		{
			// Gives the nested full name ending in "MiviNorECommerceException+Reason".
			return typeof(Reason).ToString();
		}

		public string GetReasonValue()
		{
			return ServerReason.ToString();
		}

		public string GetReasonDetails()
		{
			return null;
		}

		/// <summary>
		/// Puts the message and reason ahead of the standard text from base.ToString(); no separate
		/// inner-exception line is written.
		/// </summary>
		public override string ToString()
		{
			var strBuilder = new StringBuilder();
			strBuilder.AppendFormat("ECommerceException: {0}\n", Message);
			strBuilder.AppendFormat("Reason: {0}\n", ServerReason);
			strBuilder.Append(base.ToString());

			return strBuilder.ToString();
		}
	}
}
