/*
 * Fault detail that the server sends with a typed FaultException. Clients read its Uri,
 * EndUserMessage and exception list through ClientWebServiceExceptionParser and ExceptionUtil.
 */
using MiviNor.Interface;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.Common.Exceptions
{
    /// <summary>
    /// KnownType lets the list of IExceptionInformation interfaces serialize its
    /// ExceptionInformation entries; any other implementation placed in the list would need its own
    /// KnownType.
    /// </summary>
    [DataContract(Namespace = "MiviNor.Common.Exceptions")]
    [KnownType(typeof(ExceptionInformation))]
    public class MiviNorFault : IMiviNorFault
    {
        [DataMember]
        public string Uri { get; protected set; }

        [DataMember]
        public string EndUserMessage { get; protected set; }

        [DataMember]
        public string ArgumentName { get; protected set; }

        [DataMember]
        public List<IExceptionInformation> ExceptionInformationList { get; protected set; }

        public MiviNorFault(string uri, string endUserMessage, string argumentName, List<IExceptionInformation> exceptionInformationList)
        {
            Uri = uri;
            EndUserMessage = endUserMessage;
            ArgumentName = argumentName;
            ExceptionInformationList = exceptionInformationList;
        }
    }
}
