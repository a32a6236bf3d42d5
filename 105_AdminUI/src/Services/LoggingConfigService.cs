namespace AdminUI.Services
{
    /// <summary>
    /// The logging levels of the suite's features (LoggableFeature); the services container hands
    /// it to the logging page, which the first commit does not hold.
    /// </summary>
    public class LoggingConfigService
    {
    }
}
