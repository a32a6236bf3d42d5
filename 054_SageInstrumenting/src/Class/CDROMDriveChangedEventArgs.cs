/*
 * Carries the Win32_CDROMDrive object whose change raised a DeviceChanged event, exposed read-only
 * through ChangedCDROMDrive.
 */
using System;

namespace Sage.Instrumenting.Class
{
	public class CDROMDriveChangedEventArgs : EventArgs
	{
		private Win32_CDROMDrive m_changedCDROMDrive;

		public CDROMDriveChangedEventArgs(Win32_CDROMDrive changedCDROMDrive)
		{
			m_changedCDROMDrive = changedCDROMDrive;
		}

		public Win32_CDROMDrive ChangedCDROMDrive { get { return m_changedCDROMDrive; } }
	}
}
