namespace Sage.Environment.Verification
{
    using Sage.Configuration;

    /// <summary>
    ///     Lets the assemblies of a check's own folders load while the checks run.
    /// </summary>
    public sealed class AssemblyResolver
    {
        /// <summary>
        ///     Assemblies that can't be found otherwise are looked up in <paramref name="path" /> from now on.
        /// </summary>
        public void AddResolvePath(string path)
        {
            LibraryManager.AddSupplementaryResolveDirectory(path);
        }
    }
}
