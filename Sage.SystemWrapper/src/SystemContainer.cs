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
        public EnvironmentWrapper Environment { get; } = new EnvironmentWrapper();

        private Windows.WindowsContainer _windows;

        /// <summary>Made on first use, so the other containers work where WPF's message box can't load (Mono).</summary>
        public Windows.WindowsContainer Windows => _windows ?? (_windows = new Windows.WindowsContainer());
    }
}
