namespace Sage.Instrumenting
{
    /// <summary>
    /// WMI defaults.
    /// </summary>
    public class WmiDefs
    {
        /// <summary>
        /// The namespace of the Win32_* classes.
        /// </summary>
        public const string DefaultNamespacePath = "root\\cimv2";
    }
}
