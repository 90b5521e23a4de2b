using MiviNor.Enumerations.Constants;
using System;
using System.Text;

namespace MiviNor.Common.Exceptions
{
    /// <summary>
    /// Inherits from Exception to provide a development and user representation of what went wrong.
    /// </summary>
    [Serializable]
    public class BaseException : System.Exception
    {
        /// <summary>
        /// Indicates the LogMessageType that should be used in the system logs.
        /// </summary>
        public LogMessageType LogMessageType { get; protected set; }
        public string EndUserMessage { get; protected set; }

        /// <summary>
        /// An empty end-user message is replaced by one built from the exception, so EndUserMessage
        /// is never empty.
        /// </summary>
        public BaseException(
            string message,
            string optEndUsermessage = null,
            LogMessageType logMessageType = LogMessageType.Warning)
            : base(message)
        {
            if (String.IsNullOrEmpty(optEndUsermessage))
            {
                // Runs after the base constructor, so Message is already set; GetType() gives the
                // derived type.
                this.EndUserMessage = GenerateDefaultEndUserMessage(this);
            }
            else
            {
                this.EndUserMessage = optEndUsermessage;
            }

            this.LogMessageType = logMessageType;
        }

        public BaseException(
            string message,
            Exception innerEx,
            string optEndUsermessage = null,
            LogMessageType logMessageType = LogMessageType.Warning)
            : base(message, innerEx)
        {
            if (String.IsNullOrEmpty(optEndUsermessage))
            {
                this.EndUserMessage = GenerateDefaultEndUserMessage(this);
            }
            else
            {
                this.EndUserMessage = optEndUsermessage;
            }
            this.LogMessageType = logMessageType;
        }

        /// <summary>
        /// For ArgumentException("Bad", "count") the result is "ArgumentException:  'count', Bad";
        /// the name is added only if the message does not already hold it.
        /// </summary>
        public static string GenerateDefaultEndUserMessage(Exception ex)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(ex.GetType().Name);
            builder.Append(":  ");
            
            //NOTE: Don't know why ArgumentException doesn't implement an interface such as
            //IParameterizedException to make the following more "pretty"
            var argumentException = ex as ArgumentException;
            if (argumentException != null && !string.IsNullOrEmpty(argumentException.ParamName) && !ex.Message.Contains(argumentException.ParamName))
            {
                builder.Append("'" + argumentException.ParamName + "', ");
            }

            builder.Append(ex.Message);

            return builder.ToString();
        }
    }
}
