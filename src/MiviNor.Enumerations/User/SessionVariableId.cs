using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum SessionVariableId
	{
		Undefined = 0,
		CommitCount = 1,
		RequestCount = 2,
		ErrorCount = 3,
		EndedUtc = 4,
		ClientLogRecordCount = 5,
		MaxClientLogRecordCount = 6,
		DefaultUnits = 7,
		DefaultPublisher = 8,
		DefaultBrand = 9,
		MachineAuthenticationLevel = 10,
		UserAuthenticationLevel = 11,
		MachineId = 12,
		UserId = 13,
		RuleDatabaseSourceOverride = 14,
		ECommerceSessionToken = 15,
		ECommerceSessionTokenLastUsedUtc = 16,
		ECommerceSessionIsInternalAccount = 17,
		UserType = 18,
		DefaultLanguage = 19,
		ImpersonatedBySessionId = 20,
		SubscriptionId = 21,
		UserAgent = 22,
		EndReason = 23,
		SessionFlags = 24,
		OrganizationId = 25,
		Brands = 26,
		SearchBot = 27,
	}
}
