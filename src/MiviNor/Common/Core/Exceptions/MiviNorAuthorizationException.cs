/*
 * Access-denied exception that records the refused service and method, an optional reason, and
 * either an operation result or the missing privileges, each paired with a brand. Every
 * constructor builds its message through CreateExceptionMessageText. That method joins service and
 * method with a dot, then appends the reason and the privilege requirements. Constructors that
 * take privileges set UserOperationResult to UndefinedOperation.
 */
#region using
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

#endregion

namespace MiviNor.Common.Core.Exceptions
{
	/// <summary>
	/// This exception class represents the failure of a security operation.
	/// </summary>
	public class MiviNorAuthorizationException : BaseException
	{
		public string WebServiceName { get; protected set; }

		public string MethodName { get; protected set; }
		
		public IList<BrandedPrivilege> MissingPrivileges { get; protected set; }
		
		public string OptionalReason { get; protected set; }

		public UserOperationResult UserOperationResult { get; protected set; }


		public MiviNorAuthorizationException(UserOperationResult userOperationResult, string webServiceName,
			string methodName, string optionalReason = null)
			: base(CreateExceptionMessageText(webServiceName, methodName, optionalReason))
		{
			WebServiceName = webServiceName;
			MethodName = methodName;
			OptionalReason = optionalReason;
			MissingPrivileges = null;
			UserOperationResult = userOperationResult;
		}

		/// <summary>
		/// Each PrivilegeId is wrapped in a BrandedPrivilege whose Brand stays at its default
		/// value, then the list constructor does the rest.
		/// </summary>
		public MiviNorAuthorizationException(IList<PrivilegeId> missingPrivilegesOpt, string webServiceName,
			string methodName, string optionalReason = null) : this(
			missingPrivilegesOpt
				.SelectOpt(p => new BrandedPrivilege() {Privilege = p}).ToListOrNull(true), webServiceName, methodName,
			optionalReason)
		{
		}

		public MiviNorAuthorizationException(IList<BrandedPrivilege> missingPrivilegesOpt, string webServiceName,
			string methodName, string optionalReason) : base(
			CreateExceptionMessageText(webServiceName, methodName, optionalReason, missingPrivilegesOpt))
		{
			WebServiceName = webServiceName;
			MethodName = methodName;
			OptionalReason = optionalReason;
			MissingPrivileges = missingPrivilegesOpt;
			UserOperationResult = UserOperationResult.UndefinedOperation;
		}

		/// <summary>
		/// Single-name form: WebServiceName and OptionalReason stay null, and a given privilege is
		/// stored as a one-element list.
		/// </summary>
		public MiviNorAuthorizationException(string methodOrResourceName,
			BrandedPrivilege missingPrivilegeOpt = null) : base(CreateExceptionMessageText(null, methodOrResourceName, null, null, missingPrivilegeOpt))
		{
			MethodName = methodOrResourceName;
			MissingPrivileges = missingPrivilegeOpt == null ? null : new List<BrandedPrivilege> {missingPrivilegeOpt};
			UserOperationResult = UserOperationResult.UndefinedOperation;
		}
		
		private static string CreateExceptionMessageText(string webServiceName, string methodName,
			string optionalReason = null,
			IList<BrandedPrivilege> missingPrivilegesOpt = null,
			BrandedPrivilege missingPrivilegeOpt = null)
		{
			// A list with exactly one entry is moved into the single-privilege slot, unless one
			// was already passed. The message then uses the one-line "Privilege=..., Brand=..."
			// form instead of the tabbed list.
			if (missingPrivilegesOpt.CountOpt() == 1 && missingPrivilegeOpt == null)
			{
				missingPrivilegeOpt = missingPrivilegesOpt.First();
				missingPrivilegesOpt = null;
			}

			StringBuilder strBuilder = new StringBuilder();
			// Service "Orders" with method "Get" gives "Access to service Orders.Get was denied.";
			// with only method "Report" the dot is omitted: "Access to service Report was denied."
			strBuilder.Append(String.Format("Access to service {0}{1}{2} was denied.",
				webServiceName,
				(!webServiceName.IsNullOrEmpty() && !methodName.IsNullOrEmpty()) ? "." : "",
				methodName));
			if (!optionalReason.IsNullOrEmpty())
			{
				strBuilder.Append("  "); 
				strBuilder.Append(optionalReason);
			}
			if (missingPrivilegeOpt != null)
			{
				strBuilder.Append("  " + "Access requires Privilege={0}, Brand={1}.".Format(missingPrivilegeOpt.Privilege,
					missingPrivilegeOpt.Brand));
			}
			// Two or more privileges are listed one per line, each tab-indented with its brand.
			if (missingPrivilegesOpt.AnyOpt())
			{
				strBuilder.Append("  " + "Access requires the following privileges:\n\n" +
				                  string.Join("\n",
					                  missingPrivilegesOpt.Select(e => "\t" + e.Privilege.ToString() + ", Brand=" + e.Brand)));
			}

			return strBuilder.ToString();
		}

		/// <summary>
		/// One required privilege together with the brand it applies to.
		/// </summary>
		public class BrandedPrivilege
		{
			public Brand Brand { get; set; }
			public PrivilegeId Privilege { get; set; }
		}
	}
}
