namespace UpgradeCrystalReports.Properties
{
	/// <summary>
	/// The program's texts and the embedded U2LTS library (Properties/Resources.resx).
	/// </summary>
	internal static class Resources
	{
		private static global::System.Resources.ResourceManager _resourceManager;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (_resourceManager == null)
					_resourceManager = new global::System.Resources.ResourceManager("UpgradeCrystalReports.Properties.Resources", typeof(Resources).Assembly);
				return _resourceManager;
			}
		}

		internal static string CouldNotReplaceErrorMessageFormat
		{
			get { return ResourceManager.GetString("CouldNotReplaceErrorMessageFormat"); }
		}

		internal static string FileNotAccessibleErrorMessageFormat
		{
			get { return ResourceManager.GetString("FileNotAccessibleErrorMessageFormat"); }
		}

		internal static string UFLSubdirectory
		{
			get { return ResourceManager.GetString("UFLSubdirectory"); }
		}

		internal static string U2LTS_DLL_Filename
		{
			get { return ResourceManager.GetString("U2LTS_DLL_Filename"); }
		}

		internal static byte[] Version13_U2LTS_DLL
		{
			get { return (byte[])ResourceManager.GetObject("Version13_U2LTS_DLL"); }
		}
	}
}
