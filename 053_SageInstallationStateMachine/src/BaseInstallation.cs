namespace Sage.Installation.StateMachine
{
	/// <summary>
	/// An installation that a server plugin hands out: it is run through Install and reports its
	/// exit code and message afterwards.
	/// </summary>
	public abstract class BaseInstallation
	{
		/// <summary>
		/// Name of the installation; the installation window is registered under it.
		/// </summary>
		public abstract string Name
		{
			get;
		}

		/// <summary>
		/// Runs the installation.
		/// </summary>
		public abstract void Install();

		public int ExitCode
		{
			get { return m_exitCode; }
			protected set { m_exitCode = value; }
		}

		public string ExitCodeMessage
		{
			get { return m_exitCodeMessage; }
			protected set { m_exitCodeMessage = value; }
		}

		#region private interface

		private int m_exitCode;
		private string m_exitCodeMessage = "";
		#endregion
	}
}
