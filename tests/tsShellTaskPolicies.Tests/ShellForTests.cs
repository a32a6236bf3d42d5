using System.Collections;
using Sage.Messaging;
using Sage.Reflection;

namespace Sage.UI.AppShell.Tests
{
	/// <summary>
	/// The least shell the task and policy classes need: an ID, a global data store and an active
	/// task registry. Nothing else is reached in these tests.
	/// </summary>
	internal class ShellForTests : IAppShell, IActiveTaskRegistryProvider
	{
		private readonly ActiveTaskRegistry _registry = new ActiveTaskRegistry();

		public string ID { get { return "7"; } }
		public IMessageBoard LocalMessageBoard { get { return null; } }
		public IMessageBoard BroadcastMessageBoard { get { return null; } }
		public IGlobalDataStore GlobalDataStore { get { return null; } }
		public IImageManager ImageManager { get { return null; } }
		public INamedProperty ApplicationInfo { get { return null; } }
		public int WindowHandle { get { return 0; } }
		public ITheme Theme { get { return null; } }
		public ICatalog Catalog { get { return null; } }
		public IContentWindows ContentWindows { get { return null; } }
		public ITaskBar TaskBar { get { return null; } }
		public IStatusBar StatusBar { get { return null; } }
		public bool IsClosing { get { return false; } }
		public string DefaultWebPage { get { return null; } }
		public bool CrystalReportsFromContentPaneAllowed { get { return false; } }
		public void LaunchHelp(string helpFile) { }
		public IActiveTaskRegistry ActiveTaskRegistry { get { return _registry; } }
	}
}
