namespace Sage.Desktop
{
    /// <summary>
    /// One upgrade step of the desktop's task configuration: Update takes the configuration XML and
    /// tells whether it changed it; UpdatedConfig is then the changed XML.
    /// </summary>
    public interface IConfigUpdateProvider
    {
        bool Update(string configXml);

        string UpdatedConfig { get; }
    }
}
