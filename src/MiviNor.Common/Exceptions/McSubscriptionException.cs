using System;

namespace MiviNor.Common.Exceptions
{
    /// <summary>
    /// An exception potentially thrown during all public McSubscription methods.
    /// </summary>
    [Serializable]
    public class McSubscriptionException : BaseException
    {
        /// <summary>
        /// Instantiate a <see cref="McSubscriptionException" />
        /// </summary>
        /// <param name="message">Message for the developer using the application.</param>
        public McSubscriptionException(string message, string optEndUserException = null)
            : base(message, optEndUserException)
        {
        }
    }
}
