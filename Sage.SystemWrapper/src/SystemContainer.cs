namespace Sage.SystemWrapper
{
    /// <summary>
    /// The system itself.
    /// </summary>
    public class SystemContainer : ISystemContainer
    {
        public IO.IOContainer IO { get; } = new IO.IOContainer();
        public Diagnostics.DiagnosticsContainer Diagnostics { get; } = new Diagnostics.DiagnosticsContainer();
        public ServiceProcess.ServiceProcessContainer ServiceProcess { get; } = new ServiceProcess.ServiceProcessContainer();
        public Windows.WindowsContainer Windows { get; } = new Windows.WindowsContainer();
    }
}
