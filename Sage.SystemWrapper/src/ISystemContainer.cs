namespace Sage.SystemWrapper
{
    /// <summary>
    /// The system calls of the administration program (files, folders, zip files, processes,
    /// services, message boxes and environment variables), behind one object so that a test can put its own in.
    /// </summary>
    public interface ISystemContainer
    {
        IO.IOContainer IO { get; }
        Diagnostics.DiagnosticsContainer Diagnostics { get; }
        ServiceProcess.ServiceProcessContainer ServiceProcess { get; }
        Windows.WindowsContainer Windows { get; }
        EnvironmentWrapper Environment { get; }
    }
}
