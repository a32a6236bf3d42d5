namespace Sage.Environment.Verification.ObjectModel
{
    using System.Collections.ObjectModel;

    /// <summary>
    ///     Supplies the names or paths of the assemblies that may hold system checks.
    /// </summary>
    public interface IAssemblyCandidateProvider
    {
        ReadOnlyCollection<string> GetAssemblyCandidates();
    }
}
