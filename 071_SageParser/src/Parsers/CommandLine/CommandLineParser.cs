using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Text.RegularExpressions;

namespace Sage.Parser.Parsers.CommandLine
{
	/// <summary>
	/// Parser for Command Line parameters.
	/// </summary>
	public class CommandLineParser : CoreParser
	{
		private const int m_defaultUsageSpacing = 36;
		private const char m_argDelim1 = '-';
		private const char m_argDelim2 = '/';

		private string[] m_commandLineArgs;
		/// <summary>
		/// The prefix alternatives are anchored, so only a leading "-", "--" or "/" splits; "=" and
		/// ":" split anywhere, which means "--" leaves an empty first segment too.
		/// </summary>
		private Regex m_spliter = new Regex(@"^-{1,2}|^/|=|:", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		private Regex m_remover = new Regex(@"^['""]?(.*?)['""]?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="commandLineArgs">Command Line arguments.</param>
		public CommandLineParser(string[] commandLineArgs)
		{
			SetCommandLineArgs(commandLineArgs);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <remarks>Command Line arguments can be set through SetCommandLineArgs.</remarks>
		public CommandLineParser()
		{
			// nothing
		}

		/// <summary>
		/// Sets the Command Line arguments to use in the parsing process.
		/// </summary>
		/// <param name="commandLineArgs">Command Line arguments.</param>
		public void SetCommandLineArgs(string[] commandLineArgs)
		{
			m_commandLineArgs = commandLineArgs;
		}

		/// <summary>
		/// Parses the name value pair content located in the command line
		/// </summary>
		protected override void ParseInputs()
		{
			// iterate over each argument
			// when delim is found, store
			// when no delim  found, store as value of the previously stored name
			bool process = true;
			// Each argument is handled alone; a bare value following a switch is not joined to it
			// and is reported as invalid syntax.
			foreach (string commandLineParameter in m_commandLineArgs)
			{
				if (!process)
				{
					break;
				}
				// An empty argument has no first character, so it falls through to the syntax
				// check below.
				char firstChar = commandLineParameter.Length > 0 ? commandLineParameter[0] : '\0';
				if ((firstChar == m_argDelim1) || (firstChar == m_argDelim2))
				{
					process = processArg(commandLineParameter);
				}
				else
				{
					// argument does not have a name...invalid argument
					ThrowException(ParseStatus.InvalidArgSyntax, commandLineParameter, null, null);
				}
			} // for
		}
		private bool processArg(string commandLineParameter)
		{
			// Name starts null on every call, so the pending-name branches in the switch never
			// run; only the two-segment case and the final check below add a flag.
			string name = null;
			// Split is capped at 3 pieces, so only the leading prefix and the first "=" or ":" are
			// separators; later colons stay in the value. "-a=b" gives "", "a", "b"; "-a" gives
			// "", "a"; "/x:C:\d" keeps "C:\d" whole.
			string[] segments = m_spliter.Split(commandLineParameter, 3);
			if (segments == null)
			{
				return false;
			}
			switch (segments.Length)
			{
				case 1: // name/value
					if (name != null)
					{
						segments[0] = m_remover.Replace(segments[0], "$1");
						AddNameValuePairToCollection(name, segments[0]);
						name = null;
					}
					break;
				case 2: // two pair segments, without a value
					if (name != null)
					{
						AddNameValuePairToCollection(name, "true"); // if not name spefied from before, then treat as "true"
					}
					// A two-segment split is a bare switch such as "-verbose"; the final check
					// stores it with the value "true".
					name = segments[1];
					break;
				case 3: // three part segments, with a value
					if (name != null)
					{
						AddNameValuePairToCollection(name, "true"); // if not name spefied from before, then treat as "true"
					}
					name = segments[1];
					// Strips one optional quote from each end, so "-p='a b'" stores a b.
					segments[2] = m_remover.Replace(segments[2], "$1");
					AddNameValuePairToCollection(name, segments[2]);
					name = null;
					break;
			}
			// finally bind any name segment with a value of "true"
			if (name != null)
			{
				AddNameValuePairToCollection(name, "true"); // if not name spefied from before, then treat as "true"
			}
			return true;
		}

		/// <summary>
		/// Styles of the usage message.
		/// </summary>
		public enum UsageStyle
		{
			Console, // Console Window Style
			Window,  // Window Style
		}

		/// <summary>
		/// Returns the Console Usage Message
		/// </summary>
		/// <param name="usageStyle">Console*/Window</param>
		/// <param name="appTitle">Application Title</param>
		/// <returns>Current Console Usage Message</returns>
		public string GetUsageMessage(UsageStyle usageStyle, string appTitle)
		{
			if (usageStyle == UsageStyle.Console)
			{
				return getConsoleUsageMessage(appTitle);
			}
			return getWindowUsageMessage(appTitle);
		}

		/// <summary>
		/// Builds the Window usage message
		/// </summary>
		/// <returns>Window usage Message</returns>
		private string getWindowUsageMessage(string appTitle)
		{
			string cr = Environment.NewLine;
			StringBuilder sb = new StringBuilder();
			sb.Append(appTitle);
			sb.Append(cr);
			sb.Append(cr);
			// add any exception messages
			if (ThrownExceptionMessage != null)
			{
				sb.Append(ThrownExceptionMessage);
				sb.Append(cr);
				sb.Append(cr);
			}

			sb.Append("Options:");
			sb.Append(cr);
			sb.Append(cr);

			foreach (ParseableBaseObj item in DiscoveredArgs)
			{
				CommandLineAttribute arg = item.AssociatedAttribute as CommandLineAttribute;
				string name = arg.DisplayName;
				if (string.IsNullOrEmpty(name))
				{
					name = item.AssociatedAttribute.Name;
				}
				sb.Append(string.Format("/{0}", name));
				sb.Append(cr);
				sb.Append(arg.Description);
				sb.Append(cr);
				sb.Append(cr);
			}
			if (DiscoveredArgs.Count == 0)
			{
				sb.Append(cr);
			}

			sb.AppendLine("Examples commands:");
			sb.AppendLine();
			// show command description with example command line call.
			foreach (object owner in RegisteredOwners)
			{
				if (owner is ICommandLine)
				{
					Collection<CommandUsage> commands = ((ICommandLine)owner).GetExampleUsage();
					if (commands != null && commands.Count > 0)
					{
						int maxLength = getMaxCommandLength(commands);
						foreach (CommandUsage command in commands)
						{
							if (!string.IsNullOrEmpty(command.Description))
							{
								string line = command.Description;

								// Pads every description to the longest one plus one space so
								// commands line up. With a longest length of 10, "Run" gets 8
								// spaces after its colon.
								int spacing = maxLength;
								if (!string.IsNullOrEmpty(line))
								{
									spacing = spacing - line.Length + 1;
								}
								if (!line.EndsWith(":"))
								{
									line += ":";
								}

								// Padding is counted before the colon is added, so descriptions
								// lacking one sit a column further right than those that already
								// end in ":".
								line += new string(Convert.ToChar(" "), spacing);
								line += command.Command;
								sb.Append(line);
								sb.Append(cr);
								sb.Append(cr);
							}
						}
					}
				}
			}

			return sb.ToString();
		}
		private int getMaxCommandLength(Collection<CommandUsage> commands)
		{
			int max = 0;
			foreach (CommandUsage command in commands)
			{
				// Descriptions that are null or empty are skipped here just as in the print loop,
				// so they never widen the column.
				if (!string.IsNullOrEmpty(command.Description))
				{
					if (command.Description.Length > max)
					{
						max = command.Description.Length;
					}
				}
			}
			return max;
		}

		/// <summary>
		/// Builds the Console usage message
		/// </summary>
		/// <returns>Console usage Message</returns>
		private string getConsoleUsageMessage(string appTitle)
		{
			// The console text uses "\n" while the window text uses Environment.NewLine.
			string cr = "\n";
			StringBuilder sbNotes = new StringBuilder();
			StringBuilder sbUsage = new StringBuilder();
			StringBuilder sbOptions = new StringBuilder();
			sbUsage.Append(cr);
			sbUsage.Append(appTitle);
			sbUsage.Append(cr);
			sbUsage.Append(cr);
			// add any exception messages
			if (ThrownExceptionMessage != null)
			{
				sbUsage.Append(ThrownExceptionMessage);
				sbUsage.Append(cr);
				sbUsage.Append(cr);
			}

			sbOptions.Append("Options:\n");

			// Reading WindowWidth needs a real console; with no console attached this can throw.
			int windowWidth = Console.WindowWidth;
			int lineLength = sbUsage.Length;
			foreach (ParseableBaseObj item in DiscoveredArgs)
			{
				CommandLineAttribute arg = item.AssociatedAttribute as CommandLineAttribute;
				// left of page
				// under usage, switches in brackets, wrapped at the window width
				string name = arg.DisplayName;
				if (string.IsNullOrEmpty(name))
				{
					name = item.AssociatedAttribute.Name;
				}
				sbUsage.Append(string.Format("[-{0}] ", name));
				// The counter adds 4 for "[-", "]" and the trailing space. It starts at the title
				// block's length, newlines included, so the first wrap can come early.
				lineLength += 4 + name.Length;
				if (lineLength >= windowWidth)
				{
					sbUsage.Append(cr);
					lineLength = 0;
				}

				string temp = string.Format("    -{0}", name);
				string tempspacing = "";
				// Names that push the prefix to 36 characters or more get no padding, so the
				// description follows directly after the name.
				if ((m_defaultUsageSpacing - temp.Length) > 0)
				{
					tempspacing = new string(Convert.ToChar(" "), m_defaultUsageSpacing - temp.Length);
				}

				sbOptions.Append(string.Format("{0}{1}{2}", temp, tempspacing, arg.Description));
				sbOptions.Append(cr);
			}

			string formatted = string.Format("{0}\n{1}",
				sbUsage.ToString(),
				sbOptions.ToString());

			return formatted;
		}
	}
}
