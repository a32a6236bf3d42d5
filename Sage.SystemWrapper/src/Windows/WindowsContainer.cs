/*
 * Gives one shared IMessageBox that shows real WPF message boxes.
 */
namespace Sage.SystemWrapper.Windows
{
    public class WindowsContainer
    {
        public IMessageBox MessageBox { get; } = new MessageBoxWrapper();
    }
}
