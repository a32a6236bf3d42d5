using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Sage.Configuration;
using Sage.Diagnostics;
using Sage.Environment.Verification.ObjectModel;
using Sage.IO;

namespace Sage.DataMgmtCommon
{
	/// <summary>
	/// Provides an accessor to navigating system help.
	/// Should not be instantiated.
	/// </summary>
	public static class SqlHelp
	{
		/// <summary>
		/// Holds the path the user picked in the open dialog; once set it takes precedence over the
		/// computed help path for the life of the process.
		/// </summary>
		private static string m_navigatedHelpFile;

		#region Methods

		/// <summary>
		/// Creates a hyperlink expression that shows a topic of the SQL help file.
		/// </summary>
		/// <param name="topicUri">The URI to a help topic</param>
		/// <param name="displayText">Text that is displayed as a visual link</param>
		public static string CreateExternalSqlHyperlink(string topicUri, string displayText)
		{
			return SystemCheck.FormatShowHelpHyperlink(GetFullPathSqlHelpfile(), topicUri, displayText);
		}

		/// <summary>
		/// Returns the user-chosen path if one exists, otherwise the help folder path, which is
		/// empty when the help folder is missing or unreadable.
		/// </summary>
		public static string GetFullPathSqlHelpfile()
		{
			if (!String.IsNullOrEmpty(m_navigatedHelpFile))
			{
				return m_navigatedHelpFile;
			}
			return makeFullPath(Strings.SqlHelpFile, true);
		}

		/// <summary>
		/// Shows help topical help for SQL.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="showSqlGuide">Show the SQL troubleshooting topic</param>
		public static void ShowSqlHelp(Control parent, bool showSqlGuide)
		{
			// An empty result here is handled by checkDocumentPath, which then prompts the user to
			// locate the file.
			string fullPathHelpfile = GetFullPathSqlHelpfile();
			if (!String.IsNullOrEmpty(m_navigatedHelpFile))
			{
				fullPathHelpfile = m_navigatedHelpFile;
			}
			// Passing the static field by ref lets a successful browse remember the chosen file
			// for later calls.
			if (checkDocumentPath(ref m_navigatedHelpFile, ref fullPathHelpfile, Strings.SqlHelpFileFilter) == false)
			{
				return;
			}

			// Help display failures are swallowed so a bad or unreadable help file never reaches
			// the caller.
			try
			{
				// Go to the troubleshooting topic
				if (showSqlGuide)
				{
					Help.ShowHelp(parent, fullPathHelpfile, HelpNavigator.Topic, Strings.SqlTroubleshootingTopic);
				}
				else
				{
					// Bring up full help file.
					Help.ShowHelp(parent, fullPathHelpfile, HelpNavigator.TableOfContents);
				}
			}
			catch
			{
				return;
			}

			return;
		}

		/// <summary>
		/// Returns true when the document exists or the user browsed to one; on success both ref
		/// arguments hold the chosen path, otherwise neither is changed.
		/// </summary>
		private static bool checkDocumentPath(ref string userDefinedPath, ref string fullPathDocument, string filter)
		{
			if (String.IsNullOrEmpty(fullPathDocument) || File.Exists(fullPathDocument) == false)
			{
				// If the SqlHelpDoc doesn't exist, ask the user where it is.
				if (MessageBox.Show(string.Format(Strings.HelpDocumentNotFoundMsg, fullPathDocument), Strings.HelpDocumentNotFoundCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK)
				{
					// Bring up file Open dialog box for user to specify the location of the file.
					OpenFileDialog openFile = new OpenFileDialog();
					openFile.Title = Strings.HelpDocumentNavigateTitle;
					openFile.Filter = filter;
					openFile.Multiselect = false;
					// Pre-fills only the file name, so with an empty path the dialog starts blank.
					openFile.FileName = System.IO.Path.GetFileName(fullPathDocument);
					if (openFile.ShowDialog() == DialogResult.OK)
					{
						userDefinedPath = openFile.FileName;
						fullPathDocument = openFile.FileName;
					}
					else
					{
						// User didn't select a file, so nothing to do...
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Retrieves a full path to a file in the help or documents folder.
		/// </summary>
		/// <param name="filename">Name of the file</param>
		/// <returns>Full path to the specified file</returns>
		private static string makeFullPath(string filename, bool isHelpFile)
		{
			// The result of this call is discarded; the returned path comes only from Paths.
			PathUtils.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

			// Any exception from Paths is ignored and falls through to the empty-string result.
			try
			{
				if ((isHelpFile) && (Directory.Exists(Paths.HelpFolder)))
				{
					return Paths.HelpFolderItem(filename);
				}
				else if ((!isHelpFile) && (Directory.Exists(Paths.DocumentsFolder)))
				{
					return Paths.DocumentsFolderItem(filename);
				}
			}
			catch
			{
			}

			// Empty means no folder was found; callers treat this the same as a missing file.
			return "";
		}

		#endregion
	}
}
