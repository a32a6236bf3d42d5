namespace Sage.Parser.Parsers.CommandLine
{
	/// <summary>
	/// An example command line with its description, shown in the usage message.
	/// </summary>
	public class CommandUsage
	{
		private string m_description;
		private string m_command;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="description">What the command does.</param>
		/// <param name="command">The example command line.</param>
		public CommandUsage(string description, string command)
		{
			m_description = description;
			m_command = command;
		}

		/// <summary>
		/// What the command does.
		/// </summary>
		public string Description
		{
			get { return m_description; }
		}

		/// <summary>
		/// The example command line.
		/// </summary>
		public string Command
		{
			get { return m_command; }
		}
	}
}
