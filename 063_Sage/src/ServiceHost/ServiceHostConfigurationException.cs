using System;
using System.Runtime.Serialization;

namespace Sage.ServiceHost
{
  /// <summary>
  /// The service host's configuration (its type registry or plug-in configuration) is missing or wrong.
  /// </summary>
  [Serializable]
  public class ServiceHostConfigurationException : Exception
  {
    public ServiceHostConfigurationException(string message)
      : base(message)
    {
    }

    private ServiceHostConfigurationException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
  }
}
