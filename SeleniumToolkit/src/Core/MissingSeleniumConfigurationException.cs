/*
 * Declares an exception type that adds no members of its own; each of its four constructors passes
 * its arguments unchanged to the matching Exception constructor.
 */
using System;
using System.Runtime.Serialization;

namespace SeleniumToolkit.Core
{
    public class MissingSeleniumConfigurationException : Exception
    {
        public MissingSeleniumConfigurationException()
            : base()
        { }
        public MissingSeleniumConfigurationException(string message)
            : base(message)
        { }
        public MissingSeleniumConfigurationException(string message, Exception innerException)
            : base(message, innerException)
        { }
        /// <summary>
        /// Runtime serialization calls this constructor to rebuild the exception from the stored
        /// SerializationInfo.
        /// </summary>
        protected MissingSeleniumConfigurationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
