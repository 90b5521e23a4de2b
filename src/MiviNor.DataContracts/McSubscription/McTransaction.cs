/*
 * Transaction members shared by the credit, invoice and refund transactions, which derive from
 * this class and serialize these fields too. CurrencyType here comes from the file's using
 * directives, with no alias as in McProductInfo.
 */
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.User;
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
	[DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
	public class McTransaction : ZalveRoTransaction
	{
		[DataMember] public long Id { get; set; }
		[DataMember] public string CurrencySymbol { get; set; }
        [DataMember] public CurrencyType CurrencyType { get; set; }
		[DataMember] public string IdDescription { get; set; }
		[DataMember] public string Note { get; set; }
		[DataMember] public DateTime DateUtc { get; set; }
	}
}
