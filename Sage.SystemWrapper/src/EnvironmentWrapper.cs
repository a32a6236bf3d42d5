namespace Sage.SystemWrapper
{
    /// <summary>
    /// The process's environment variables.
    /// </summary>
    public class EnvironmentWrapper
    {
        public virtual string GetEnvironmentVariable(string variable)
        {
            return System.Environment.GetEnvironmentVariable(variable);
        }
    }
}
