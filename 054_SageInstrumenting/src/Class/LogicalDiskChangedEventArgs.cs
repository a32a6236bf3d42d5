/*
 * Event payload that carries one Win32_LogicalDisk, set once in the constructor and exposed
 * read-only; the disk is stored as given, without any null check.
 */
using System;

namespace Sage.Instrumenting.Class
{
	public class LogicalDiskChangedEventArgs : EventArgs
	{
		#region public constructors

		public LogicalDiskChangedEventArgs(Win32_LogicalDisk changedLogicalDisk)
		{
			m_changedLogicalDisk = changedLogicalDisk;
		}

		#endregion

		#region public properties

		public Win32_LogicalDisk ChangedLogicalDisk
		{
			get
			{
				return m_changedLogicalDisk;
			}
		}

		#endregion

		#region private members

		private Win32_LogicalDisk m_changedLogicalDisk;
		#endregion
	}
}
