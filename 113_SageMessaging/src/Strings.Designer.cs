namespace Sage.Messaging
{
	using System;

	/// <summary>
	/// The strings of the messaging host process (Strings.resx).
	/// </summary>
	internal class Strings
	{
		private static System.Resources.ResourceManager resourceMan;

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (ReferenceEquals(resourceMan, null))
				{
					resourceMan = new System.Resources.ResourceManager("Sage.Messaging.Strings", typeof(Strings).Assembly);
				}
				return resourceMan;
			}
		}

		internal static string HostReady
		{
			get { return ResourceManager.GetString("HostReady"); }
		}

		internal static string SolvinorMessagingHost
		{
			get { return ResourceManager.GetString("SolvinorMessagingHost"); }
		}
	}
}
