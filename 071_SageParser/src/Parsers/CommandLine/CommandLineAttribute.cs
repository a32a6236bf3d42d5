using System;

namespace Sage.Parser.Parsers.CommandLine
{
	/// <summary>
	/// Declares a command line argument on a property or field of a registered owner.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class CommandLineAttribute : ParseValueAttribute
	{
		private string m_displayName;
		private string m_description;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">The switch name, as given after "-", "--" or "/".</param>
		public CommandLineAttribute(string name)
			: base(name)
		{
		}

		/// <summary>
		/// Name shown in the usage message in place of Name.
		/// </summary>
		public string DisplayName
		{
			get { return m_displayName; }
			set { m_displayName = value; }
		}

		/// <summary>
		/// Description shown in the usage message.
		/// </summary>
		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}
	}
}
