/*
 * Declares two serializable exception types, each with the four usual constructors that pass a
 * message, an inner exception or serialized data straight to Exception and add no state of their
 * own.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.MINOVIO.IxteDex
{
    [Serializable]
    public class BratalinErrorException : Exception
    {
        /// <summary>
        /// With no message given, Message falls back to the default text that Exception supplies.
        /// </summary>
        public BratalinErrorException()
        {
        }

        public BratalinErrorException(string message) : base(message)
        {
        }

        public BratalinErrorException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Called by formatter-based deserialization; since the class adds no fields, restoring the
        /// base data is enough.
        /// </summary>
        protected BratalinErrorException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Derives from Exception directly rather than BratalinErrorException, so a catch for either type
    /// never catches the other.
    /// </summary>
    [Serializable]
    public class BratalinLogOnlyException : Exception
    {
        public BratalinLogOnlyException()
        {
        }

        public BratalinLogOnlyException(string message) : base(message)
        {
        }

        public BratalinLogOnlyException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected BratalinLogOnlyException(SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
