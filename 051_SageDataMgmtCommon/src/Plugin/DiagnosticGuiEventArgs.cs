/*
 * Event arguments a handler fills in to supply an IDiagnosticGui; the raiser reads DiagnosticGui
 * after the handlers run, and it stays null if none sets it.
 */
using System;
using Sage.DataMgmtCommon.Interfaces;

namespace Sage.DataMgmtCommon.Plugin
{
	/// <summary>
	/// DiagnosticGui event arguments.
	/// </summary>
	public class DiagnosticGuiEventArgs : System.EventArgs
	{
		#region Constructors
		public DiagnosticGuiEventArgs()
		{
		}
		#endregion
		#region Properties
		public IDiagnosticGui DiagnosticGui
		{
			get { return m_diagnosticGui; }
			set { m_diagnosticGui = value; }
		}
		#endregion
		#region Members
		private IDiagnosticGui m_diagnosticGui = null;
		#endregion Members
	}
}
