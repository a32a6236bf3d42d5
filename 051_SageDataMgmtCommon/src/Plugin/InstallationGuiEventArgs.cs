/*
 * Event arguments a handler fills in to supply an IInstallationGui; the raiser reads
 * InstallationGui after the handlers run, and it stays null if none assigns it.
 */
using System;
using Sage.DataMgmtCommon.Interfaces;

namespace Sage.DataMgmtCommon.Plugin
{
	/// <summary>
	/// InstallationGui event arguments.
	/// </summary>
	public class InstallationGuiEventArgs : System.EventArgs
	{
		#region Constructors
		public InstallationGuiEventArgs()
		{
		}
		#endregion
		#region Properties
		public IInstallationGui InstallationGui
		{
			get { return m_installationGui; }
			set { m_installationGui = value; }
		}
		#endregion
		#region Members
		private IInstallationGui m_installationGui = null;
		#endregion Members
	}
}
