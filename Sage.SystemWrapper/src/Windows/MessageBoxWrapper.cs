/*
 * Sends each IMessageBox call to System.Windows.MessageBox with the same arguments; ShowError
 * always adds the OK button and the Error icon itself.
 */
using System.Windows;

namespace Sage.SystemWrapper.Windows
{
    internal class MessageBoxWrapper : IMessageBox
    {
        /// <summary>
        /// Each box is modal, so every call here returns only after the user closes it.
        /// </summary>
        public MessageBoxResult Show(string messageBoxText) { return MessageBox.Show(messageBoxText); }
        public MessageBoxResult Show(string messageBoxText, string caption) { return MessageBox.Show(messageBoxText, caption); }
        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon) { return MessageBox.Show(messageBoxText, caption, button, icon); }
        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult) { return MessageBox.Show(messageBoxText, caption, button, icon, defaultResult); }
        /// <summary>
        /// Because the box has only an OK button, the result offers the caller no real choice.
        /// </summary>
        public MessageBoxResult ShowError(string messageBoxText, string caption) { return MessageBox.Show(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.Error); }
    }
}
