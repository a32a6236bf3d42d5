namespace Sage.Environment.Verification.ObjectModel
{
    using System;

    /// <summary>
    ///     Thrown when a system check assembly configuration file cannot be read.
    /// </summary>
    [Serializable]
    public sealed class AssemblyConfigurationSchemaException : Exception
    {
        public AssemblyConfigurationSchemaException(string fileName, string message, Exception innerException)
            : base(message, innerException)
        {
            FileName = fileName;
        }

        /// <summary>Gets the configuration file that could not be read.</summary>
        public string FileName { get; }
    }
}
