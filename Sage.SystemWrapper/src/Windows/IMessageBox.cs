/*
 * Puts the WPF message box calls behind an interface, so that a test can answer them without a
 * window ever appearing.
 */
using System.Windows;

namespace Sage.SystemWrapper.Windows
{
    public interface IMessageBox
    {
        /// <summary>
        /// Each overload returns the result for the button the user chose.
        /// </summary>
        MessageBoxResult Show(string messageBoxText);
        MessageBoxResult Show(string messageBoxText, string caption);
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult);

        /// <summary>
        /// Shows an error with an OK button.
        /// </summary>
        MessageBoxResult ShowError(string messageBoxText, string caption);
    }
}
