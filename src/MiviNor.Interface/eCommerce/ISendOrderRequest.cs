namespace MiviNor.Interface.eCommerce
{
	using System.Collections.Generic;
	using Enumerations.Constants;
	using PurchasingAccount;

	/// <summary>
	/// A request to send a single order.
	/// </summary>
	public interface ISendOrderRequest
	{
		/// <summary>
		/// Gets the list of orders to be sent.
		/// Bu must not be null for Merge.
		/// </summary>
		/// <value>The order information list.</value>
		List<IOrderInfoExtended> OrderInfoList { get; }

		/// <summary>
		/// Gets the order to be sent.
		/// By be null for Merge.
		/// </summary>
		/// <value>The order information.</value>
		IOrderInfoExtended OrderInfo { get; }

		/// <summary>
		/// Gets the email address then a copy should be sent to.
		/// </summary>
		/// <value>The email address.</value>
		string EmailAddress { get; }

		/// <summary>
		/// Gets the body of email that can be written by ther user.
		/// </summary>
		/// <value>The email user message.</value>
		string EmailUserMessage { get; }

		/// <summary>
		/// Gets whether we are going to save as or if we are going to submit the order.
		/// </summary>
		/// <value>The send order mode (i.e. PurchaseOrder, QuotationOrder).</value>
		SendOrderMode SendOrderMode { get; }
	}
}
