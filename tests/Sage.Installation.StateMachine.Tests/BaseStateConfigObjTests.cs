/*
 * Tests the installation state configuration base class through a small subclass whose notifier
 * records message boxes and dialogs instead of showing them. Each config is built from a parser
 * that has InstallArgs registered and has parsed successfully. The tests cover how warnings are
 * offered and shown, and how flag and string options are read back.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.Installation.StateMachine;
using Sage.Parser.Parsers.CommandLine;
using Sage.StringUtility.ComCallableWrappers;

namespace Sage.Installation.StateMachine.Tests
{
	public class RecordingNotifier : IInstallationNotifier
	{
		/// <summary>
		/// Every message box gets this reply. Tests set it to No to take the decline path.
		/// </summary>
		public DialogResult Answer = DialogResult.Yes;
		public List<string> Messages = new List<string>();
		public List<Form> Dialogs = new List<Form>();

		public DialogResult PostSafeMessageBox( string message, string caption, MessageBoxButtons button, MessageBoxIcon icon )
		{
			Messages.Add( message );
			return Answer;
		}

		public DialogResult PostSafeDialog( Form dlg )
		{
			Dialogs.Add( dlg );
			// Dialogs are recorded without being shown, and every one reports OK.
			return DialogResult.OK;
		}
	}

	public class InstallArgs
	{
		/// <summary>
		/// These properties receive the /silent flag and the /path:value option when the parser
		/// runs.
		/// </summary>
		[CommandLine( "silent" )] public bool Silent { get; set; }
		[CommandLine( "path" )] public string Path { get; set; }
	}

	public class StateConfig : BaseStateConfigObj
	{
		private RecordingNotifier m_notifier = new RecordingNotifier();

		public StateConfig( CommandLineParser parser, bool unattended ) : base( parser, unattended ) { }

		public override int SuccessfulStateId { get { return 1; } }
		public override int FailedStateId { get { return 2; } }
		/// <summary>
		/// Everything the base class reports through Notify lands in the recording notifier's
		/// lists.
		/// </summary>
		public override IInstallationNotifier Notify { get { return m_notifier; } }
		public RecordingNotifier Notifier { get { return m_notifier; } }
	}

	[TestFixture]
	public class BaseStateConfigObjTests
	{
		private static StateConfig Config( bool unattended, params string[] args )
		{
			CommandLineParser parser = new CommandLineParser( args );
			// The owner must be registered before Parse so that the switches map onto InstallArgs.
			// The assert stops a test early if the argument list does not parse.
			parser.RegisterOwner( new InstallArgs() );
			Assert.AreEqual( Sage.Parser.ParseStatus.Successful, parser.Parse() );
			return new StateConfig( parser, unattended );
		}

		[Test]
		public void WarningsAreOfferedAndShownAsATable()
		{
			StateConfig config = Config( false );
			config.AddPreInstallWarning( "Disk", "Low space" );
			config.AddPreInstallWarning( "Network", "No share" );
			// Two warnings produce one message and, with the default Yes answer, one table dialog
			// titled Installation Warnings. DidShowPreInstallWarnings records that the table was
			// shown.
			config.ShowPreInstallWarnings();

			Assert.AreEqual( 1, config.Notifier.Messages.Count );
			StringAssert.Contains( "before the installation", config.Notifier.Messages[0] );
			Assert.IsInstanceOf<SimpleReporterDlg>( config.Notifier.Dialogs[0] );
			Assert.AreEqual( "Installation Warnings", config.Notifier.Dialogs[0].Text );
			Assert.IsTrue( config.DidShowPreInstallWarnings );
		}

		[Test]
		public void NoAnswerOrUnattendedShowsNoTable()
		{
			StateConfig declined = Config( false );
			// With No, the message is still posted, but no dialog follows.
			declined.Notifier.Answer = DialogResult.No;
			declined.AddInstallWarning( "Disk", "Low space" );
			declined.ShowPostInstallWarnings();
			Assert.AreEqual( 1, declined.Notifier.Messages.Count );
			Assert.AreEqual( 0, declined.Notifier.Dialogs.Count );

			StateConfig unattended = Config( true );
			unattended.AddPreInstallWarning( "Disk", "Low space" );
			// Unattended mode posts no message and shows no table, and the shown flag stays false.
			unattended.ShowPreInstallWarnings();
			Assert.AreEqual( 0, unattended.Notifier.Messages.Count );
			Assert.IsFalse( unattended.DidShowPreInstallWarnings );
		}

		[Test]
		public void CommandLineValuesAreReadThroughTheParser()
		{
			StateConfig config = Config( false, "/silent", "/path:C:\\Data" );
			Assert.IsTrue( config.GetCommandLineFlag( "silent" ) );
			Assert.AreEqual( "C:\\Data", config.GetCommandLineString( "path" ) );
			// A flag missing from the command line reads as false.
			Assert.IsFalse( Config( false ).GetCommandLineFlag( "silent" ) );
		}
	}
}
