namespace Sage.ServiceHost
{
  /// <summary>
  ///   Whether the server is to be reached by its name or by its provisioned fallback IP address.
  /// </summary>
  public enum ServerNameUsageRecommendation
  {
    UseServerName = 0,
    UsePrimaryServerName = UseServerName,
    UseFallbackIpAddress = 1,
    UseFallbackIPAddress = UseFallbackIpAddress
  }
}
