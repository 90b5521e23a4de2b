using System.Collections.Generic;

namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates the parsed MiviNorFault information.
    /// </summary>
    public interface IMiviNorFault
    {
        /// <summary>
        /// Gets the URI on the server where the exception occurred.
        /// </summary>
        /// <value>
        /// The URI on the server where the exception occurred.
        /// </value>
        string Uri { get; }
        /// <summary>
        /// Gets the user friendly message.
        /// </summary>
        /// <value>
        /// The user friendly message.
        /// </value>
        string EndUserMessage { get;  }
        /// <summary>
        /// Gets the name of the argument that was invalid.
        /// </summary>
        /// <value>
        /// The name of the argument that was invalid.
        /// </value>
        string ArgumentName { get; }

        /// <summary>
        /// Gets the exception information list.
        /// </summary>
        /// <value>
        /// The exception information list.
        /// </value>
        List<IExceptionInformation> ExceptionInformationList { get; }
    }
}
