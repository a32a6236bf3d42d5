namespace Sage.CodeBuilder
{
    /// <summary>
    /// Enumerator to specify access 
    /// </summary>
    public enum AccessModifier
    {
        /// <summary>
        /// Member names are lower-cased to form the emitted keyword, so renaming a member changes
        /// the generated code.
        /// </summary>
        Public = 0,
        Private,
        Protected,
        Internal
    }
}
