using System;
using System.Text;

namespace MiviNor.Common.Exceptions
{
    /// <summary>
    /// FileName and LineNumber are set only by the three-argument constructor; the others leave
    /// them null.
    /// </summary>
    [Serializable]
    public class DataUploadException : BaseException
    {
        public string FileName { get; private set; }
        public int? LineNumber { get; private set; }

        /// <summary>
        /// Exception thrown whenever an error occurs that should be presented to the user.
        /// This exception should not be thrown internally and later caught as each callee
        /// in the stack would modify the file and/or linenumber.
        /// </summary>
        /// <param name="message">Message for the developer using the application.</param>
        public DataUploadException(string message)
            : base(message)
        { }

        /// <summary>
        /// Exception thrown whenever an error occurs that should be presented to the user.
        /// This exception should not be thrown internally and later caught as each callee
        /// in the stack would modify the file and/or linenumber.
        /// </summary>
        /// <param name="message">Message for the developer using the application.</param>
        /// <param name="innerEx">Inner exception.</param>
        public DataUploadException(string message, Exception innerEx, string endUsermessageOpt = null)
            : base(message, innerEx, endUsermessageOpt)
        { }

        /// <summary>
        /// The location is also written into the message, so callers that show Message do not need
        /// the properties.
        /// </summary>
        public DataUploadException(string fileName, int lineNumber, string message)
            : base(FormatMessage(fileName, lineNumber, message))
        {
            this.FileName = fileName;
            this.LineNumber = lineNumber;
        }

        /// <summary>
        /// For "a.csv", 12 and "Bad value" the result is "File 'a.csv', Line 12, Bad value". A null
        /// message becomes "An error occurred"; an empty file name is left out.
        /// </summary>
        public static string FormatMessage(string FileNameOrDocId, int? lineNumber, string message)
        {
            var result = new StringBuilder();
            if (!string.IsNullOrEmpty(FileNameOrDocId))
            {
                result.Append("File '" + FileNameOrDocId + "', ");
            }
            if (lineNumber.HasValue)
            {
                result.Append("Line " + lineNumber.Value.ToString() + ", ");
            }
            result.Append(message != null ? message : "An error occurred");
            return result.ToString();
        }
    }
}
