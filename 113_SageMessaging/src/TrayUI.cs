/*
 * Shows a notification-area icon carrying the host's tooltip text and an icon loaded from an
 * embedded resource, and takes it down again when disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace Sage.Messaging
{
    internal class TrayUI : System.IDisposable
    {

        private NotifyIcon _notifyIcon;
        private Icon _iconConnect;

        public TrayUI()
        {
            //create NotifyIcon
            string connectedIconResourceName = "Sage.Messaging.CONNECT.ICO";
            _notifyIcon = new NotifyIcon();

            // intialize the NotifyIcon Text
            _notifyIcon.Text = Strings.SolvinorMessagingHost;

            //intialize the NotifyIcon icon
            _notifyIcon.Visible = true;
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            // The resource name must match the icon's embedded manifest name exactly, including
            // its namespace prefix.
            _iconConnect = new Icon(myAssembly.GetManifestResourceStream(connectedIconResourceName));
            _notifyIcon.Icon = _iconConnect;
        }

        /// <summary>
        /// Disposing the NotifyIcon removes the icon from the notification area.
        /// </summary>
        public void Dispose()
        {
            if (_notifyIcon != null)
            {
                _notifyIcon.Dispose();
            }
        }
    }
}
