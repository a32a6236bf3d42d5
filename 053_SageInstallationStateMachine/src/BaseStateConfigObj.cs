/*
 * Collects warnings for an installation state in two lists, one for before and one for during the
 * install. Each list is shown to the user as a numbered table dialog, but only after the user
 * answers Yes at a prompt. Subclasses supply the success and failure state ids and the notifier
 * that posts both the prompt and the dialog. Unattended installs skip every prompt, so their
 * collected warnings are never shown. The command-line parser given at construction is also
 * exposed through helpers that turn any lookup failure into a default value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Sage.Parser;
using Sage.StringUtility.ComCallableWrappers;
using Sage.StringUtility.Reports;

namespace Sage.Installation.StateMachine
{
	/// <summary>
	/// The idea here is to have a 'checkpoint' where the state machine may
	/// be suspended until the user sees the warnings and responds appropriately if needed.
	/// </summary>
	[SuppressMessage( "Microsoft.Design", "CA1035:ICollectionImplementationsHaveStronglyTypedMembers" )]
	public abstract class BaseStateConfigObj
	{
		#region constructors
		public BaseStateConfigObj( CoreParser parser )
			: this( parser, false )
		{}

		/// <summary>
		/// The parser must not be null, since both command-line helpers index into it.
		/// </summary>
		public BaseStateConfigObj( CoreParser parser, bool isUnattendedInstall )
		{
			if( parser == null )
			{
				throw new ArgumentNullException( "parser" );
			}
			m_parser = parser;
			m_isUnattendedInstall = isUnattendedInstall;
		}

		public bool IsUnattendedInstall
		{ 
			get { return m_isUnattendedInstall; }
			set { m_isUnattendedInstall = value; }
		}

		#endregion

		public abstract int SuccessfulStateId
		{
			get;
		}

		public abstract int FailedStateId
		{
			get;
		}
		
		/// <summary>
		/// Only install warnings are cleared; pre-install warnings and the shown flag stay as they
		/// were.
		/// </summary>
		public void Reset()
		{
			m_installWarnings.Clear();
		}

		public void AddPreInstallWarning( string category, string description )
		{
			m_preInstallWarnings.Add( new WarningDef( category, description ) );
		}

		public void AddInstallWarning( string category, string description )
		{
			m_installWarnings.Add( new WarningDef( category, description ) );
		}

		public ReadOnlyCollection<WarningDef> GetPreInstallWarnings()
		{
			return m_preInstallWarnings.AsReadOnly();
		}

		public ReadOnlyCollection<WarningDef> GetInstallWarnings()
		{
			return m_installWarnings.AsReadOnly();
		}

		public bool DidShowPreInstallWarnings
		{
			get
			{
				return m_didShowPreInstallWarnings;
			}
		}

		public CoreParser Parser
		{ 
			get { return m_parser; }
		}

		/// <summary>
		/// Any exception from the lookup or the conversion yields false, so a missing or unparsable
		/// flag reads as off.
		/// </summary>
		public bool GetCommandLineFlag( string argName )
		{
			try 
			{
				return Convert.ToBoolean( Parser[argName] );
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Any exception from the lookup or the conversion yields null instead of propagating.
		/// </summary>
		public string GetCommandLineString( string argName )
		{
			try
			{
				return Convert.ToString( Parser[argName] );
			}
			catch
			{
				return null;
			}
		}

		public abstract IInstallationNotifier Notify
		{
			get;
		}

		public void ShowPreInstallWarnings()
		{
			// No prompt appears for an unattended install or an empty list, and the shown flag
			// then stays false.
			if( m_isUnattendedInstall || 0 == m_preInstallWarnings.Count )
				return;

			if( Notify.PostSafeMessageBox( Sage.Installation.Resources.StateMachine.ShowPreInstallWarningsMessage, Sage.Installation.Resources.StateMachine.ShowInstallWarningsCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
			{
				showWarnings( m_preInstallWarnings );
				// Set only after a Yes answer; a No leaves the flag false even though warnings
				// exist.
				m_didShowPreInstallWarnings = true;
			}
		}

		public void ShowPostInstallWarnings()
		{
			if( m_isUnattendedInstall || 0 == m_installWarnings.Count )
				return;

			if( Notify.PostSafeMessageBox( Sage.Installation.Resources.StateMachine.ShowPostInstallWarningsMessage, Sage.Installation.Resources.StateMachine.ShowInstallWarningsCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) != DialogResult.Yes )
				return;

			showWarnings( m_installWarnings );
		}

		/// <summary>
		/// Rows are numbered from 1 in list order, so three warnings become rows 1, 2 and 3, each
		/// followed by its category and description.
		/// </summary>
		private void showWarnings( List<WarningDef> warnings )
		{
			if( warnings.Count > 0 )
			{
				SimpleTableReporter report = new SimpleTableReporter();
				report.SetColumnStyle( WarningErrorColumnStyle.IconOnFirstColumn );

				int rowNumber = 1;

				foreach( WarningDef warningDef in warnings )
				{
					report.AddRow( new string[] { rowNumber.ToString(), warningDef.Category, warningDef.WarningDescription } );
					rowNumber++;
				}

				report.ReportName = Sage.Installation.Resources.StateMachine.WarningsTitle;
				report.ReportDescription = Sage.Installation.Resources.StateMachine.WarningsDescription;

				SimpleReporterDlg reporterDlg = new SimpleReporterDlg( report );
				// The dialog goes through the same notifier that posted the yes/no prompt.
				Notify.PostSafeDialog( reporterDlg );
			}

		}

		#region private interface

		/// <summary>
		/// Pre-install warnings survive Reset; install warnings are cleared by it.
		/// </summary>
		private List<WarningDef> m_preInstallWarnings = new List<WarningDef>();
		private List<WarningDef> m_installWarnings = new List<WarningDef>();
		private CoreParser m_parser;
		private bool m_didShowPreInstallWarnings;
		private bool m_isUnattendedInstall;
		#endregion

	}
}
