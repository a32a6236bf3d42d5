namespace Sage.Environment.Verification.ObjectModel
{
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;

    /// <summary>
    ///     The base of a check that files are present: <see cref="CheckForRequiredFile" /> notes each missing one.
    /// </summary>
    public abstract class RequiredFilesCheck : SystemCheck
    {
        protected RequiredFilesCheck()
            : base("Required files")
        {
        }

        protected abstract ReadOnlyCollection<string> RequiredFileNamesAndPaths { get; }

        protected bool CheckForRequiredFile(string fileNameAndPath)
        {
            bool found = File.Exists(fileNameAndPath);
            if (!found)
            {
                AddDetailsItem(string.Format(CultureInfo.CurrentCulture, "Missing file: {0}", fileNameAndPath));
            }
            return found;
        }
    }
}
