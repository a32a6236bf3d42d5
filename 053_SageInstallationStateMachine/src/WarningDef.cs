namespace Sage.Installation.StateMachine
{
	/// <summary>
	/// One warning collected during an installation: its category and its description.
	/// </summary>
	public class WarningDef
	{
		public WarningDef( string category, string warningDescription )
		{
			m_category = category;
			m_warningDescription = warningDescription;
		}

		public string Category
		{
			get { return m_category; }
		}

		public string WarningDescription
		{
			get { return m_warningDescription; }
		}

		private string m_category;
		private string m_warningDescription;
	}
}
