/*
 * Builds an access-denied exception whose message text is composed by a static helper before the
 * base constructor runs. The text uses the service and method names, an optional reason and an
 * optional privilege list. The same inputs are also kept as properties, so handlers can inspect
 * them without parsing the text.
 */
namespace MiviNor.Common.Exceptions
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using MiviNor.Common.Core;
    using Enumerations.Constants;
    using Enumerations.User;

    public class MiviNorAuthorizationException : BaseException
    {
        public string WebServiceName { get; protected set; }
        
        public string MethodName { get; protected set; }

        /// <summary>
        /// Holds the list exactly as passed in, so it is null when the caller supplied none.
        /// </summary>
        public IList<PrivilegeId> MissingPrivileges { get; protected set; }

        public string OptionalReason { get; protected set; }

        public UserOperationResult UserOperationResult {get; protected set;}

        public MiviNorAuthorizationException(string webServiceName,
            string methodName,
            string optionalReason = null,
            IList<PrivilegeId> missingPrivilegesOpt = null,
            UserOperationResult userOperationResult = UserOperationResult.None
            )
            : base(CreateExceptionMessageText(webServiceName, methodName, optionalReason, missingPrivilegesOpt))
        {
            this.WebServiceName = webServiceName;
            this.MethodName = methodName;
            this.OptionalReason = optionalReason;
            this.MissingPrivileges = missingPrivilegesOpt;
            this.UserOperationResult = userOperationResult;
        }

        /// <summary>
        /// Wraps the single privilege in a one-element list. Unlike the main constructor, the
        /// privilege comes before the reason here, and the operation result stays None.
        /// </summary>
        public MiviNorAuthorizationException(string webServiceName,
            string methodName,
            PrivilegeId missingPrivilege,
            string optionalReason = null
        )
            : this(webServiceName, methodName, optionalReason, new List<PrivilegeId>() { missingPrivilege })
        {
        }

        /// <summary>
        /// Example: Orders, Save and reason "Locked." give "Access to service Orders.Save was
        /// denied.  Locked.". When privileges exist, a blank line follows, then one tab-indented
        /// EnumDescription text per privilege.
        /// </summary>
        private static string CreateExceptionMessageText(string webServiceName, 
            string methodName,
            string optionalReason,
            IList<PrivilegeId> missingPrivilegesOpt = null
        )
        {
            var messageText = new StringBuilder();
            messageText.Append(string.Format("Access to service {0}.{1} was denied.", webServiceName, methodName));
            if (!optionalReason.IsNullOrEmpty())
            {
                messageText.Append("  ");
                messageText.Append(optionalReason);
            }
            // The default argument is null, so the privilege section is appended only when AnyOpt
            // returns true for whatever list was passed.
            if (missingPrivilegesOpt.AnyOpt())
            {
                messageText.Append(string.Format("  Access requires the following privileges:\n\n{0}", 
                    string.Join("\n", missingPrivilegesOpt.Select(e=>"\t"+MiviNor.Enumerations.User.EnumDescription.Description(e)))));
            }
            return messageText.ToString();
        }
    }
}
