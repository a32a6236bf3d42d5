namespace Sage.Installation.Resources
{
	/// <summary>
	/// Strongly typed access to the StateMachine.resx strings.
	/// </summary>
	internal class StateMachine
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if( resourceMan == null )
				{
					resourceMan = new global::System.Resources.ResourceManager( "Sage.Installation.Resources.StateMachine", typeof( StateMachine ).Assembly );
				}
				return resourceMan;
			}
		}

		internal static string ShowPreInstallWarningsMessage
		{
			get { return ResourceManager.GetString( "ShowPreInstallWarningsMessage" ); }
		}

		internal static string ShowPostInstallWarningsMessage
		{
			get { return ResourceManager.GetString( "ShowPostInstallWarningsMessage" ); }
		}

		internal static string ShowInstallWarningsCaption
		{
			get { return ResourceManager.GetString( "ShowInstallWarningsCaption" ); }
		}

		internal static string WarningsTitle
		{
			get { return ResourceManager.GetString( "WarningsTitle" ); }
		}

		internal static string WarningsDescription
		{
			get { return ResourceManager.GetString( "WarningsDescription" ); }
		}
	}
}
