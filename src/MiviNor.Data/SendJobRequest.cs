using System.Collections.Generic;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Carries one job plus the recipients, an optional user message and whether the job thread is
    /// included.
    /// </summary>
    public class SendJobRequest : ISendJobRequest
    {
        #region Properties
        /// <summary>
        /// Job information
        /// </summary>
        public IJobInfoExtended JobInfo { get; set; }

        /// <summary>
        /// List of email addresses to send to
        /// </summary>
        public List<string> EmailAddressesList { get; set; }

        /// <summary>
        /// Message to send through email
        /// </summary>
        public string EmailUserMessage { get; set; }

        /// <summary>
        /// Whether message includes thread information or not.
        /// </summary>
        public bool IncludeJobThread { get; set; }
        #endregion
    }
}
