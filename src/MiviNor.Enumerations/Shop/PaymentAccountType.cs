using System.CodeDom.Compiler;

namespace MiviNor.Enumerations.Shop
{
	///<summary>
	///Auto Enumerated Constant from web_pmt_account.pmt_account_arc
	///</summary>
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum PaymentAccountType
	{
		Undefined = 0,
		Soltetor = 1,
		PayPal = 2
	}
}
