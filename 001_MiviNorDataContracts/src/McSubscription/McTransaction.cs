using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.User;
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
	/// <summary>
	/// Base for the credit, invoice and refund transactions, which all inherit these members.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
	public class McTransaction : ZalveRoTransaction
	{
		public long Id { get; set; }
		public string CurrencySymbol { get; set; }
        /// <summary>
        /// CurrencySymbol and CurrencyType are separate fields and are not kept in step here.
        /// </summary>
        public CurrencyType CurrencyType { get; set; }
		public string IdDescription { get; set; }
		public string Note { get; set; }
		public DateTime DateUtc { get; set; }
	}
}
