using System;

namespace Sage.ServiceModel
{
    /// <summary>A service could not be reached; the message says which and why.</summary>
    [Serializable]
    public class CommunicationFailureException : Exception
    {
        public CommunicationFailureException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
