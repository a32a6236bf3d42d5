/*
 * Verifies and repairs per-user dictionary files and the current user's settings for the
 * Wintertree component, recording each step as a detail item. DoExecute first copies the two
 * dictionary files from the accounting application-data folder into a folder under the roaming
 * application-data folder, but only if they are missing there. It then inspects five string values
 * under the registry key and calls FixRegistry if the key is absent or any of them is empty. The
 * check ends with a pass result, or it propagates an exception.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.Win32;
using static Sage.Configuration.Paths;
using Sage.Environment.Verification.ObjectModel;

namespace Sage.Environment.Verification.Internal {
	[ExecutionContextCondition(ExecutionContext.LocalApp | ExecutionContext.LocalAppInTenant | ExecutionContext.RemoteApp)]
	internal sealed class WintertreeCheck: SystemCheck {

		#region Public Methods

		public WintertreeCheck()
			: base( Strings.WintertreeCheckTitle ) {

		}

		#endregion

		#region Private Methods

		protected override ISystemCheckResult DoExecute() {
			// Both the copy destination and the value written to UserLexPath come from this one
			// path, so they always agree.
			var solvinorAppDataPath = Path.Combine( System.Environment.GetFolderPath( System.Environment.SpecialFolder.ApplicationData ), Constants.SolvinorFolderName );

			// Copy user dictionary files.
			CopyFileFromWininst( solvinorAppDataPath, Constants.UserDictionaryFileName, "user dictionary" );
			CopyFileFromWininst( solvinorAppDataPath, Constants.CorrectionsDictionaryFileName, "common corrections user dictionary" );

			// The key is opened read-only here, so repairs have to go through FixRegistry, which
			// opens it for writing.
			using( var key = Registry.CurrentUser.OpenSubKey( Constants.SsceRegistryKey, false ) ) {
				if( key != null ) {
					// A value that is missing and one that holds an empty string are treated the
					// same, because GetValue returns the string.Empty default.
					if( string.IsNullOrEmpty( (string)key.GetValue( Constants.LastSelectedLex, string.Empty ) ) ||
						string.IsNullOrEmpty( (string)key.GetValue( Constants.MainLexFiles, string.Empty ) ) ||
						string.IsNullOrEmpty( (string)key.GetValue( Constants.MainLexPath, string.Empty ) ) ||
						string.IsNullOrEmpty( (string)key.GetValue( Constants.UserLexFiles, string.Empty ) ) ||
						string.IsNullOrEmpty( (string)key.GetValue( Constants.UserLexPath, string.Empty ) ) ) {
						FixRegistry( solvinorAppDataPath );
					} else {
						AddDetailsItem( Strings.SpellCheckEngineConfigurationSettingsExist );
					}
				} else {
					FixRegistry( solvinorAppDataPath );
				}
			}
			// Only a successful file copy sets _correctionsApplied, so a run that repairs only the
			// registry still reports the plain pass message.
			return SystemCheckResult.CreatePassResult( this, _correctionsApplied ? Strings.WintertreeCheckPassedCorrectionsApplied : Strings.WintertreeCheckPassed );
		}

		private void CopyFileFromWininst( string destinationDirectory, string fileName, string fileDescription ) {
			var destinationFileName = Path.Combine( destinationDirectory, fileName );

			// An existing file is never overwritten, even if its contents differ from the source.
			if( !File.Exists( destinationFileName ) ) {
				AddDetailsItem( string.Format( CultureInfo.CurrentCulture, "Could not find {0} file.", fileDescription ) );
				if( !Directory.Exists( destinationDirectory ) ) {
					AddDetailsItem( string.Format( CultureInfo.CurrentCulture, "'{0}' directory does not exist.", destinationDirectory ) );
					Directory.CreateDirectory( destinationDirectory );
					AddDetailsItem( string.Format( CultureInfo.CurrentCulture, "Created '{0}' directory.", destinationDirectory ) );
				}

				// The file name is placed into a format string to build the source path inside the
				// accounting application-data folder.
				var sourceFileName = AccountingPaths.ApplicationDataFolderItem( string.Format( CultureInfo.InvariantCulture, Constants.AccountingWininstFolderItemFormat, fileName ) );

				try {
					// Passing false as the overwrite flag makes Copy throw if the file appears
					// between the existence check and this call.
					File.Copy( sourceFileName, destinationFileName, false );
					AddDetailsItem( string.Format( CultureInfo.CurrentCulture, "Copied {0} file.", fileDescription ) );
					_correctionsApplied = true;
				} catch( IOException exception ) {
					AddDetailsItem( string.Format( CultureInfo.CurrentCulture, "Failed to copy '{0}' to '{1}':  {2}.", sourceFileName, destinationFileName, exception.Message ) );
					// The exception is rethrown after it is logged, so the check stops and no
					// registry repair runs. Exceptions that are not IOException skip this detail
					// line.
					throw;
				}
			} else {
				AddDetailsItem( string.Format( CultureInfo.CurrentCulture, Strings.FileExistsFormat, fileDescription ) );
			}
		}

		private void FixRegistry( string solvinorAppDataPath ) {
			// CreateSubKey creates the key if it is missing, or opens the existing key for
			// writing.
			using( var key = Registry.CurrentUser.CreateSubKey( Constants.SsceRegistryKey ) ) {
				var mainLexPath = Sage.Configuration.Paths.SharedFolderItem( Constants.LexFolderName );

				// Each of the five string values is written only when it is empty, so values that
				// are already set are kept.
				if( string.IsNullOrEmpty( (string)key.GetValue( Constants.LastSelectedLex, string.Empty ) ) ) {
					key.SetValue( Constants.LastSelectedLex, Constants.UserDictionaryFileName );
				}

				if( string.IsNullOrEmpty( (string)key.GetValue( Constants.MainLexFiles, string.Empty ) ) ) {
					key.SetValue( Constants.MainLexFiles, GetLexFiles( mainLexPath ) );
				}

				if( string.IsNullOrEmpty( (string)key.GetValue( Constants.MainLexPath, string.Empty ) ) ) {
					key.SetValue( Constants.MainLexPath, mainLexPath );
				}

				if( string.IsNullOrEmpty( (string)key.GetValue( Constants.UserLexFiles, string.Empty ) ) ) {
					key.SetValue( Constants.UserLexFiles, string.Format( CultureInfo.InvariantCulture, Constants.DictionaryFileListFormat, Constants.UserDictionaryFileName, Constants.CorrectionsDictionaryFileName ) );
				}

				if( string.IsNullOrEmpty( (string)key.GetValue( Constants.UserLexPath, string.Empty ) ) ) {
					key.SetValue( Constants.UserLexPath, solvinorAppDataPath );
				}

				// Unlike the string values, every option value is overwritten with a fixed
				// default, such as 50 for MinSuggestDepth. Any value the user changed is therefore
				// reset whenever a repair runs.
				key.SetValue( Constants.AllowAccentedCaps, 1, RegistryValueKind.DWord );
				key.SetValue( Constants.AutoCorrect, 1, RegistryValueKind.DWord );
				key.SetValue( Constants.CaseSensitive, 1, RegistryValueKind.DWord );
				key.SetValue( Constants.IgnoreAllCapsWords, 0, RegistryValueKind.DWord );
				key.SetValue( Constants.IgnoreCappedWords, 0, RegistryValueKind.DWord );
				key.SetValue( Constants.IgnoreDomainNames, 0, RegistryValueKind.DWord );
				key.SetValue( Constants.IgnoreHTMLMarkups, 0, RegistryValueKind.DWord );
				key.SetValue( Constants.IgnoreMixedDigits, 0, RegistryValueKind.DWord );
				key.SetValue( Constants.IgnoreMixedCase, 0, RegistryValueKind.DWord );
				key.SetValue( Constants.IgnoreNonAlphaWords, 1, RegistryValueKind.DWord );
				key.SetValue( Constants.MinSuggestDepth, 50, RegistryValueKind.DWord );
				key.SetValue( Constants.PhoneticSuggestions, 0, RegistryValueKind.DWord );
				key.SetValue( Constants.ReportDoubledWords, 1, RegistryValueKind.DWord );
				key.SetValue( Constants.ReportMixedCaseWords, 0, RegistryValueKind.DWord );
				key.SetValue( Constants.ReportUncappedWords, 1, RegistryValueKind.DWord );
				key.SetValue( Constants.ReportWordsWithDigits, 0, RegistryValueKind.DWord );
				key.SetValue( Constants.SetDialogOrigin, 0, RegistryValueKind.DWord );
				key.SetValue( Constants.SplitContractedWords, 0, RegistryValueKind.DWord );
				key.SetValue( Constants.SplitHyphenatedWords, 1, RegistryValueKind.DWord );
				key.SetValue( Constants.SplitWords, 0, RegistryValueKind.DWord );
				key.SetValue( Constants.StripPossessives, 1, RegistryValueKind.DWord );
				key.SetValue( Constants.SuggestSplitWords, 0, RegistryValueKind.DWord );
				key.SetValue( Constants.TypographicalSuggestions, 1, RegistryValueKind.DWord );

				AddDetailsItem( Strings.AppliedDefaultSpellCheckEngineConfigurationSettings );
			}
		}

		/// <summary>
		/// Joins the names of matching top-level files in lexPath, in the order Directory.GetFiles
		/// returns them. With a.x and b.x, the result is "a.x" followed by CommaFileNameFormat
		/// applied to "b.x".
		/// </summary>
		private static string GetLexFiles( string lexPath ) {
			var result = new StringBuilder();

			if( Directory.Exists( lexPath ) ) {
				var fileNames = Directory.GetFiles( lexPath, Constants.SsceFileSpec, SearchOption.TopDirectoryOnly );
				if( fileNames.GetLength( 0 ) > 0 ) {
					result.Append( Path.GetFileName( fileNames[ 0 ] ) );
					for( var i = 1; i < fileNames.GetLength( 0 ); i++ ) {
						result.AppendFormat( CultureInfo.InvariantCulture, Constants.CommaFileNameFormat, Path.GetFileName( fileNames[ i ] ) );
					}
				}
			}
			// If the folder is missing or has no matches, the result is empty. The repair then
			// stores an empty MainLexFiles, which triggers another repair on the next run.
			return result.ToString();
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// Set only by a successful copy and never reset, so it stays true for the rest of this
		/// instance's life.
		/// </summary>
		private bool _correctionsApplied;

		#endregion

	}
}
