namespace Sage.UI.AppShell
{
	/// <summary>
	/// The desktop shell as its plug-ins see it. The main window of Desktop.exe implements it.
	/// </summary>
	public interface IAppShell
	{
		/// <summary>This shell instance's ID; keys of its GlobalDataStore entries start with it.</summary>
		string ID { get; }
		/// <summary>This shell's own message board.</summary>
		Sage.Messaging.IMessageBoard LocalMessageBoard { get; }
		/// <summary>The message board shared by all shells.</summary>
		Sage.Messaging.IMessageBoard BroadcastMessageBoard { get; }
		IGlobalDataStore GlobalDataStore { get; }
		IImageManager ImageManager { get; }
		/// <summary>Named application properties: CatalogName, CatalogProviderInfo, VersionIndependentConfigPath, ...</summary>
		Sage.Reflection.INamedProperty ApplicationInfo { get; }
		int WindowHandle { get; }
		ITheme Theme { get; }
		ICatalog Catalog { get; }
		IContentWindows ContentWindows { get; }
		ITaskBar TaskBar { get; }
		IStatusBar StatusBar { get; }
		bool IsClosing { get; }
		string DefaultWebPage { get; }
		bool CrystalReportsFromContentPaneAllowed { get; }
		void LaunchHelp(string helpFile);
	}
}
