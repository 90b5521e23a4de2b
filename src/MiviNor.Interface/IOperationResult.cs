using System;
using System.Collections.Generic;
using Constants = MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    /// <summary>
    /// Represents a class that encapsulates an operation result.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IOperationResult<T> where T : class
    {
        /// <summary>
        /// Gets or sets a value indicating whether result of operation was success.
        /// </summary>
        /// <value>
        ///   <c>true</c> if success; otherwise, <c>false</c>.
        /// </value>
        bool Success { get; set; }

        /// <summary>
        /// Gets or sets the message regarding the operation occurred, if any.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        string Message { get; set; }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        T Model { get; set; }

        /// <summary>
        /// Gets the warnings and errors.
        /// </summary>
        Dictionary<Constants.AppMessageType, List<string>> WarningsAndErrors { get; }

        /// <summary>
        /// Holds information of the handled exception if recovery was acomplished;
        /// otherwise, this member is NULL.
        /// </summary>
        Exception Exception { get; set; }
    }
}
