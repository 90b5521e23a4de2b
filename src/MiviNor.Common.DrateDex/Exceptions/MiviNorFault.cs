/*
 * Fault detail a MiviNor service sends with a FaultException. It carries the request Uri, the
 * end-user message, an argument name and the list of per-exception information. The client reads
 * it through IMiviNorFault.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.Interface;

namespace MiviNor.Common.DrateDex.Exceptions {
    [DataContract(Namespace = "MiviNor.Common.Exceptions")]
    [KnownType(typeof(ExceptionInformation))]
    public class MiviNorFault : IMiviNorFault {
        [DataMember]
        public string Uri { get; protected set; }

        [DataMember]
        public string EndUserMessage { get; protected set; }

        [DataMember]
        public string ArgumentName { get; protected set; }

        [DataMember]
        public List<IExceptionInformation> ExceptionInformationList { get; protected set; }

        public MiviNorFault(string uri, string endUserMessage, string argumentName, List<IExceptionInformation> exceptionInformationList) {
            Uri = uri;
            EndUserMessage = endUserMessage;
            ArgumentName = argumentName;
            ExceptionInformationList = exceptionInformationList;
        }
    }
}
