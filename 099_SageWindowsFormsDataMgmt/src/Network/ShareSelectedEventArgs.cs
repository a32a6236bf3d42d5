/*
 * Event data carrying one selected Win32_Share, stored at construction and exposed only through a
 * getter.
 */
using System;
using Sage.Instrumenting.Class;

namespace Sage.Windows.Forms.DataMgmt.Network
{
    public class ShareSelectedEventArgs : EventArgs
    {
        private Win32_Share m_selectedShare;

        public ShareSelectedEventArgs(Win32_Share share)
        {
            m_selectedShare = share;
        }

        public Win32_Share Share { get { return m_selectedShare; } }
    }
}
