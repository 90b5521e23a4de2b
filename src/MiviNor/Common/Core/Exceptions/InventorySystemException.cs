/*
 * Inventory-system failure that records a Reason value and reports it through the reason accessor
 * methods: the nested enum's type name, the value's name and null details.
 */
#region using
using System;
using System.Text;
#endregion

namespace MiviNor.Common.Core.Exceptions
{
	public class InventorySystemException : BaseException, IServerExceptionReason
	{
		public enum Reason
		{
			Unknown,
			DisabledOnTheServer,
			ProviderError,
			LoginFailed,
			Timeout,
			Internal,
			ProviderUnavailable,
		}

		public Reason ServerReason { get; private set; }

		/// <summary>
		/// Calls the BaseException overload that takes the inner exception second. EndUserMessage
		/// therefore falls back to the generated default, and severity is Error.
		/// </summary>
		public InventorySystemException(string message, Reason reason, Exception inner)
			: base(message, inner)
		{
			ServerReason = reason;
		}

		public string GetReasonEnumType()
		{
			// Gives the nested full name, e.g.
			// "MiviNor.Common.Core.Exceptions.InventorySystemException+Reason".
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
		/// Puts the message, reason and the inner exception's own message (one level only) ahead of
		/// the standard text from base.ToString().
		/// </summary>
		public override string ToString()
		{
			var strBuilder = new StringBuilder();
			strBuilder.AppendFormat("InventorySystemException: {0}\n", Message);
			strBuilder.AppendFormat("Reason: {0}\n", ServerReason);
			if (InnerException != null)
			{
				strBuilder.AppendFormat("Inner: {0}\n", InnerException.Message);
			}
			strBuilder.Append(base.ToString());

			return strBuilder.ToString();
		}
	}
}
