/*
 * Gives one shared ProcessFactory for starting and finding processes.
 */
namespace Sage.SystemWrapper.Diagnostics
{
    public class DiagnosticsContainer
    {
        public ProcessFactory Process { get; } = new ProcessFactory();
    }
}
