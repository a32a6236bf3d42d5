using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.Remoting;
using System.Windows.Forms;
using System.Xml;
using Sage.Activation;
using Sage.Configuration;
using Sage.Diagnostics;
using Sage.Messaging;
using Sage.Reflection;
using Sage.Remoting;
using Sage.UI.AppShell;
using Sage.UI.AppShell.Services.TaskInformationService;
using Sage.UI.AppShellVBInterface;
using Sage.UI.Themes;
using Sage.Xml;

namespace Sage.Desktop
{
	/// <summary>
	/// The desktop's main window: the shell that its task, folder, policy and content-window plug-ins
	/// see as IAppShell. It shows the catalog of the provider that its application info names as a
	/// tree of folders and tasks, runs a task when the user opens it, hosts content windows in tabs,
	/// answers the shell messages (EXECUTE_TASK, EXECUTE_TASK_FROM_PROVIDER, ResolveProviderKey) on its
	/// message boards, and publishes its broadcast board, global data store and theme manager on the
	/// local pipe under its ID, for AppShellClientActivator and AppShellInstanceProxy. Its Tasks menu
	/// adds a task of one of the task creators that TaskCreators.xml lists to the selected folder, and
	/// renames a task or folder; the names are kept per company by the task information service.
	/// </summary>
	public class DesktopForm : Form, IAppShell, IActiveTaskRegistryProvider, IMessageTargetDispatchers, IShellHost,
		ICatalog, IContentWindows, ITaskBar, IStatusBar, IImageManager
	{
		private const string THEME_NAME = "Default";

		private readonly string _id = Process.GetCurrentProcess().Id.ToString();
		private readonly string _configFolder = Paths.SharedFolderItem(@"Config\Desktop");
		private readonly XmlAsNamedProperties _applicationInfo = new XmlAsNamedProperties();
		private readonly IMessageBoard _localBoard = MessageBoardFactory.CreateMessageBoardFromDefaultCatalogFile();
		private readonly IMessageBoard _broadcastBoard = MessageBoardFactory.CreateMessageBoardFromDefaultCatalogFile();
		private readonly Hashtable _dispatchers = new Hashtable();
		private readonly GlobalDataStore _globalDataStore = new GlobalDataStore();
		private readonly ThemeManager _themeManager = new ThemeManager();
		private readonly IActiveTaskRegistry _activeTaskRegistry = new ActiveTaskRegistry();
		private readonly Dictionary<string, int> _iconIndexes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		private readonly ImageList _smallImages = new ImageList();
		private readonly ImageList _largeImages = new ImageList();
		private readonly TreeView _tree = new TreeView();
		private readonly TabControl _contentArea = new TabControl();
		private readonly StatusStrip _statusStrip = new StatusStrip();
		private readonly ToolStripStatusLabel _statusLabel = new ToolStripStatusLabel();
		private readonly ToolStripProgressBar _progress = new ToolStripProgressBar();
		private readonly List<ITask> _taskBarTasks = new List<ITask>();
		private readonly MenuStrip _menu = new MenuStrip();
		private readonly ToolStripMenuItem _addTaskMenu = new ToolStripMenuItem("&Add Task");
		private ITheme _theme;
		private ITaskProvider _catalogProvider;
		private bool _isClosing;

		public DesktopForm()
		{
			_applicationInfo.Xml = File.ReadAllText(Path.Combine(_configFolder, "ApplicationInfo.xml"));
			foreach (string pathProperty in new string[] { "VersionIndependentConfigPath", "BaseSharedConfigPath" })
			{
				_applicationInfo.SetPropertyValue(pathProperty, PathRegistrar.ResolveUrl((string)_applicationInfo.GetPropertyValue(pathProperty)));
			}

			Text = (string)_applicationInfo.GetPropertyValue("CatalogName");
			Size = new Size(900, 600);
			_smallImages.ImageSize = new Size(16, 16);
			_largeImages.ImageSize = new Size(32, 32);
			_tree.Dock = DockStyle.Left;
			_tree.Width = 300;
			_tree.ImageList = _smallImages;
			_tree.ShowNodeToolTips = true;
			_tree.NodeMouseDoubleClick += delegate(object sender, TreeNodeMouseClickEventArgs e) { OpenNode(e.Node); };
			_tree.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Enter)
					OpenNode(_tree.SelectedNode);
				// Mono doesn't give F2 to the Rename menu item's shortcut while the tree has focus.
				else if (e.KeyData == Keys.F2 && _tree.SelectedNode != null)
					_tree.SelectedNode.BeginEdit();
			};
			_tree.LabelEdit = true;
			_tree.BeforeLabelEdit += delegate(object sender, NodeLabelEditEventArgs e) { e.CancelEdit = !(e.Node.Tag is ITaskElement); };
			_tree.AfterLabelEdit += delegate(object sender, NodeLabelEditEventArgs e)
			{
				if (e.Label != null)
				{
					e.CancelEdit = true;
					if (e.Label.Trim().Length == 0)
						ReportFailure(string.Format("{0} could not be renamed: the name is empty.", e.Node.Text));
					else
						Rename(e.Node, e.Label);
				}
			};
			ToolStripMenuItem tasksMenu = new ToolStripMenuItem("&Tasks");
			tasksMenu.DropDownItems.Add(_addTaskMenu);
			tasksMenu.DropDownItems.Add(new ToolStripMenuItem("&Rename", null, delegate { if (_tree.SelectedNode != null) _tree.SelectedNode.BeginEdit(); }, Keys.F2));
			_menu.Items.Add(tasksMenu);
			_contentArea.Dock = DockStyle.Fill;
			_progress.Visible = false;
			_statusStrip.Items.AddRange(new ToolStripItem[] { _statusLabel, _progress });
			Controls.Add(_contentArea);
			Controls.Add(new Splitter { Dock = DockStyle.Left });
			Controls.Add(_tree);
			Controls.Add(_statusStrip);
			Controls.Add(_menu);
			MainMenuStrip = _menu;

			_dispatchers["LOCAL"] = new MessageTargetDispatcher(_localBoard);
			_dispatchers["BROADCAST"] = new MessageTargetDispatcher(_broadcastBoard);
			foreach (IMessageTargetDispatcher dispatcher in _dispatchers.Values)
			{
				dispatcher.RegisterMessageTargetWithReturnDelegate(tsAppShellMessages.EXECUTE_TASK, this, "ExecuteTaskMessageHandler");
				dispatcher.RegisterMessageTargetWithReturnDelegate("EXECUTE_TASK_FROM_PROVIDER", this, "ExecuteTaskFromProviderMessageHandler");
			}
			((IMessageTargetDispatcher)_dispatchers["LOCAL"]).RegisterMessageTargetWithReturnDelegate("ResolveProviderKey", this, "ResolveProviderKeyMessageHandler");
			((IMessageTargetDispatcher)_dispatchers["LOCAL"]).RegisterMessageTargetWithReturnDelegate("GET_CUSTOM_TASKITEM_NAME", this, "CustomNameMessageHandler");

			_globalDataStore.AddData(_id + "DataFolder", Paths.Accounting.ApplicationDataFolder);
			try
			{
				_theme = _themeManager.GetTheme(THEME_NAME);
			}
			catch (InvalidOperationException ex)
			{
				// The desktop runs with the default colours when its theme can't be loaded.
				EventLogger.WriteMessage("Desktop", ex.Message, MessageType.Warning);
			}
			_contentArea.BackColor = new ContentAreaTheme(_theme).BackColor;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			PublishServices();
			new CompanySession(this).Open();
			StartTaskInformation();
			LoadTaskBar();
			LoadCatalog();
			LoadTaskCreators();
			_statusLabel.Text = string.Format("Desktop {0} ready", _id);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			_isClosing = true;
			_localBoard.SendMessage(new MessageTypeDescriptor(tsAppShellMessages.APPSHELL_CLOSING).Xml, null);
			foreach (TabPage page in _contentArea.TabPages)
			{
				((IContentWindow)page.Tag).Close();
			}
			// The boards' targets and the active tasks are the process's: a closed desktop answers no
			// more messages, and its tasks are not handed to another.
			foreach (IMessageTargetDispatcher dispatcher in _dispatchers.Values)
			{
				dispatcher.UnRegisterAll();
			}
			TaskReferenceFactory.ClearActiveTasks();
			base.OnFormClosing(e);
		}

		#region Start

		/// <summary>
		/// Publishes the broadcast board, the global data store and the theme manager on the local
		/// pipe, under the names that AppShellClientActivator gives them for this desktop's ID.
		/// </summary>
		private void PublishServices()
		{
			AppShellClientActivator names = new AppShellClientActivator(new ShellIdFormatter(_id));
			Hashtable channel = new Hashtable();
			channel["name"] = "AppShell" + _id;
			channel["pipe"] = "LOCAL";
			try
			{
				new ChannelRegistrar().RegisterServer(ChannelType.Ipc, channel);
				RemotingServices.Marshal((MarshalByRefObject)_broadcastBoard, names.BroadcastChannelUri);
				RemotingServices.Marshal(_globalDataStore, names.GlobalDataStoreUri);
				RemotingServices.Marshal(_themeManager, names.ThemeManagerUri);
			}
			catch (Exception ex)
			{
				EventLogger.WriteMessage("Desktop", "The desktop's services could not be published: " + ex.Message, MessageType.Error);
			}
		}

		/// <summary>
		/// The task information service over the current company: it reads the names of the company's
		/// tasks and folders from TaskInformation.xml (under My Documents) and writes them back.
		/// </summary>
		private void StartTaskInformation()
		{
			Directory.CreateDirectory(Paths.MyDocumentsMINOVIOFolder);
			TaskInformationService.GlobalInstance = new TaskInformationService(new CompanySession(this), this);
			TaskInformationService.GlobalInstance.UpdateTaskInformation();
		}

		/// <summary>The task creators that TaskCreators.xml lists, offered by the Add Task menu.</summary>
		private void LoadTaskCreators()
		{
			XmlDocument creators = new XmlDocument();
			creators.Load(Path.Combine(_configFolder, "TaskCreators.xml"));
			foreach (XmlNode creatorNode in creators.SelectNodes("//TaskCreator"))
			{
				try
				{
					IUserSelectTaskFactory creator = (IUserSelectTaskFactory)TypeFactory.CreateObject(creatorNode);
					creator.Initialize(this);
					_addTaskMenu.DropDownItems.Add(creator.TaskTypeDescription, Icon.FromHandle(creator.TaskIcon).ToBitmap(), delegate { AddTask(creator); });
				}
				catch (Exception ex)
				{
					EventLogger.WriteMessage("Desktop", "A task creator could not be created: " + ex.Message, MessageType.Error);
				}
			}
		}

		/// <summary>The task bar: the tasks of the task configuration, the first being the startup task.</summary>
		private void LoadTaskBar()
		{
			XmlDocument configuration = TaskConfiguration.Load(_configFolder);
			TaskReferenceFactory factory = new TaskReferenceFactory();
			factory.Initialize(this);
			TreeNode taskBarNode = new TreeNode("Task Bar");
			foreach (XmlNode taskNode in configuration.SelectNodes("//Task"))
			{
				try
				{
					ITask task = factory.CreateTask(taskNode.OuterXml);
					_taskBarTasks.Add(task);
					AddTaskNode(taskBarNode.Nodes, task);
				}
				catch (Exception ex)
				{
					EventLogger.WriteMessage("Desktop", "A task of the task bar could not be created: " + ex.Message, MessageType.Error);
				}
			}
			_tree.Nodes.Add(taskBarNode);
		}

		/// <summary>
		/// Creates the catalog provider named by CatalogProviderInfo and shows its elements.
		/// </summary>
		private void LoadCatalog()
		{
			XmlDocument providerInfo = new XmlDocument();
			providerInfo.LoadXml((string)_applicationInfo.GetPropertyValue("CatalogProviderInfo"));
			_catalogProvider = (ITaskProvider)TypeFactory.CreateObject(providerInfo.SelectSingleNode("//CatalogProvider"));
			_catalogProvider.Iniitialize(this);
			_tree.BeginUpdate();
			AddElementNodes(_tree.Nodes, _catalogProvider.Tasks);
			_tree.EndUpdate();
			_tree.ExpandAll();
		}

		#endregion

		#region Catalog tree

		private void AddElementNodes(TreeNodeCollection nodes, ITaskElements elements)
		{
			foreach (ITaskElement element in elements)
			{
				ITaskFolder folder = element as ITaskFolder;
				ITask task = element as ITask;
				if (folder != null && folder.Visible)
				{
					TreeNode folderNode = new TreeNode(folder.Name);
					folderNode.Tag = folder;
					folderNode.ForeColor = folder.Enabled ? _tree.ForeColor : SystemColors.GrayText;
					folder.FolderContentsChanged += delegate { RefreshFolderNode(folderNode); };
					folder.VisibleChanged += delegate { RefreshFolderNode(folderNode.Parent); };
					AddElementNodes(folderNode.Nodes, folder.SubElements);
					nodes.Add(folderNode);
				}
				else if (task != null)
				{
					AddTaskNode(nodes, task);
				}
			}
		}

		private void AddTaskNode(TreeNodeCollection nodes, ITask task)
		{
			if (!task.Visible)
			{
				return;
			}
			TreeNode taskNode = new TreeNode(task.ShortName, task.IconIndex, task.IconIndex);
			taskNode.Tag = task;
			ShowTaskState(taskNode);
			task.EnabledChanged += delegate { ShowTaskState(taskNode); };
			nodes.Add(taskNode);
		}

		private void ShowTaskState(TreeNode taskNode)
		{
			ITask task = (ITask)taskNode.Tag;
			taskNode.ForeColor = task.Enabled ? _tree.ForeColor : SystemColors.GrayText;
			taskNode.ImageIndex = taskNode.SelectedImageIndex = task.IconIndex;
			taskNode.ToolTipText = task.Enabled ? task.LongName : DisabledText(task);
		}

		private void RefreshFolderNode(TreeNode folderNode)
		{
			if (folderNode == null || !(folderNode.Tag is ITaskFolder))
			{
				return;
			}
			folderNode.Nodes.Clear();
			AddElementNodes(folderNode.Nodes, ((ITaskFolder)folderNode.Tag).SubElements);
			folderNode.Expand();
		}

		private static string DisabledText(ITask task)
		{
			List<string> reasons = new List<string>();
			foreach (object reason in task.DisabledReasons)
			{
				reasons.Add(Convert.ToString(reason));
			}
			return string.Format("{0} is disabled: {1}", task.ShortName, string.Join("; ", reasons.ToArray()));
		}

		/// <summary>Runs the task of the node; a disabled task tells why instead.</summary>
		private void OpenNode(TreeNode node)
		{
			ITask task = node == null ? null : node.Tag as ITask;
			if (task == null)
			{
				return;
			}
			if (!task.Enabled)
			{
				_statusLabel.Text = DisabledText(task);
				return;
			}
			RunTask(task);
		}

		private void RunTask(ITask task)
		{
			try
			{
				_statusLabel.Text = string.Format("Opening {0}", task.ShortName);
				task.Execute();
			}
			catch (Exception ex)
			{
				ReportFailure(string.Format("{0} could not be opened: {1}", task.ShortName, ex.Message));
			}
		}

		private void ReportFailure(string message)
		{
			EventLogger.WriteMessage("Desktop", message, MessageType.Error);
			MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Lets the creator ask the user for a task and adds it to the selected folder (the folder of
		/// the selected task).
		/// </summary>
		private void AddTask(IUserSelectTaskFactory creator)
		{
			TreeNode folderNode = _tree.SelectedNode;
			while (folderNode != null && !(folderNode.Tag is ITaskFolder))
			{
				folderNode = folderNode.Parent;
			}
			if (folderNode == null)
			{
				_statusLabel.Text = "Select the folder to add the task to.";
				return;
			}
			ITask task;
			try
			{
				task = creator.SelectTask(Handle);
			}
			catch (Exception ex)
			{
				ReportFailure(string.Format("{0} could not be added: {1}", creator.TaskTypeDescription, ex.Message));
				return;
			}
			if (task != null)
			{
				((ITaskFolder)folderNode.Tag).SubElements.Add(task);
				RefreshFolderNode(folderNode);
			}
		}

		/// <summary>
		/// Renames a task or folder: the name replaces its original name wherever the shell asks for
		/// a custom name (GET_CUSTOM_TASKITEM_NAME), and the task information service writes the
		/// company's names anew.
		/// </summary>
		public void Rename(TreeNode node, string name)
		{
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(((ITaskElement)node.Tag).Xml);
			XmlElement taskInfo = (XmlElement)xml.SelectSingleNode("//TaskInfo");
			string originalName = taskInfo.HasAttribute("ShortName") ? taskInfo.GetAttribute("ShortName") : taskInfo.GetAttribute("Name");
			IKeyedValues names = TaskNames();
			if (names == null)
			{
				return;
			}
			names.SetValue("TaskNames", originalName, name);
			TaskInformationService.GlobalInstance.UpdateTaskInformation();
			node.Text = node.Tag is ITask ? ((ITask)node.Tag).ShortName : ((ITaskFolder)node.Tag).Name;
		}

		/// <summary>The names given to the current company's tasks and folders, by original name; null without a company.</summary>
		private IKeyedValues TaskNames()
		{
			string companyDataFolder = new CompanySession(this).CompanyDataFolder;
			return string.IsNullOrEmpty(companyDataFolder) ? null : DataRegistry.CreateKeyedValueSet(DataScope.AllUsersApplicationData, companyDataFolder, "TaskNames");
		}

		#endregion

		#region Shell messages

		/// <summary>GET_CUSTOM_TASKITEM_NAME: the name given to the task or folder whose original name is the argument.</summary>
		private string CustomNameMessageHandler(string xmlTypeDescriptor, object argument)
		{
			SuccessResponse response = new SuccessResponse();
			IKeyedValues names = TaskNames();
			string customName = names == null ? null : names.GetValue("TaskNames", Convert.ToString(argument));
			if (customName != null)
			{
				response.ReturnParams.Add(new ReturnParam("CustomName", XmlStringEscape.Escape(customName), "xsd:string"));
			}
			return response.Xml;
		}

		/// <summary>EXECUTE_TASK: runs the task whose XML is the message's extended XML.</summary>
		private string ExecuteTaskMessageHandler(string xmlTypeDescriptor, object argument)
		{
			string taskXml = new MessageTypeDescriptorReader(xmlTypeDescriptor).ExtendedXml;
			OnUIThread(delegate
			{
				TaskReferenceFactory factory = new TaskReferenceFactory();
				factory.Initialize(this);
				RunTask(factory.CreateTask(taskXml));
			});
			return new SuccessResponse().Xml;
		}

		/// <summary>
		/// EXECUTE_TASK_FROM_PROVIDER: runs the task of a provider file, named by
		/// &lt;TaskInfo Provider='file' TaskID='id'/&gt; (a ProviderKey attribute names the provider
		/// folder, the desktop's own by default).
		/// </summary>
		private string ExecuteTaskFromProviderMessageHandler(string xmlTypeDescriptor, object argument)
		{
			XmlDocument info = new XmlDocument();
			info.LoadXml(new MessageTypeDescriptorReader(xmlTypeDescriptor).ExtendedXml);
			XmlElement taskInfo = info.DocumentElement;
			string providerKey = taskInfo.HasAttribute("ProviderKey") ? taskInfo.GetAttribute("ProviderKey") : (string)_applicationInfo.GetPropertyValue("Name");
			OnUIThread(delegate
			{
				TaskReferenceFactory factory = new TaskReferenceFactory();
				factory.Initialize(this);
				ITask task;
				try
				{
					task = factory.CreateTaskFromProvider(providerKey, taskInfo.GetAttribute("Provider"), taskInfo.GetAttribute("TaskID"));
				}
				catch (Exception ex)
				{
					ReportFailure(string.Format("Task {0} could not be opened: {1}", taskInfo.GetAttribute("TaskID"), ex.Message));
					return;
				}
				RunTask(task);
			});
			return new SuccessResponse().Xml;
		}

		/// <summary>ResolveProviderKey: the folder of the task provider registered under the key (the argument).</summary>
		private string ResolveProviderKeyMessageHandler(string xmlTypeDescriptor, object argument)
		{
			IKeyedValues extensions = DataRegistry.CreateKeyedValueSet(DataScope.AllUsersApplicationData,
				_applicationInfo.GetPropertyValue("VersionIndependentConfigPath") + @"\Extensions", "Extensions");
			string key = (string)argument;
			if (!extensions.Contains("TaskProviders", key))
			{
				return new ErrorResponse("ResolveProviderKey", string.Format("No task provider is registered under '{0}'.", key)).Xml;
			}
			SuccessResponse response = new SuccessResponse();
			response.ReturnParams.Add(new ReturnParam("ProviderFolder", PathRegistrar.ResolveUrl(extensions.GetValue("TaskProviders", key)), "xsd:string"));
			return response.Xml;
		}

		private void OnUIThread(MethodInvoker action)
		{
			if (InvokeRequired)
			{
				BeginInvoke(action);
			}
			else
			{
				action();
			}
		}

		#endregion

		#region IAppShell

		public string ID
		{
			get { return _id; }
		}

		public IMessageBoard LocalMessageBoard
		{
			get { return _localBoard; }
		}

		public IMessageBoard BroadcastMessageBoard
		{
			get { return _broadcastBoard; }
		}

		public IGlobalDataStore GlobalDataStore
		{
			get { return _globalDataStore; }
		}

		public IImageManager ImageManager
		{
			get { return this; }
		}

		public INamedProperty ApplicationInfo
		{
			get { return _applicationInfo; }
		}

		public int WindowHandle
		{
			get { return (int)Handle; }
		}

		public ITheme Theme
		{
			get { return _theme; }
		}

		public ICatalog Catalog
		{
			get { return this; }
		}

		public IContentWindows ContentWindows
		{
			get { return this; }
		}

		public ITaskBar TaskBar
		{
			get { return this; }
		}

		public IStatusBar StatusBar
		{
			get { return this; }
		}

		public bool IsClosing
		{
			get { return _isClosing; }
		}

		public string DefaultWebPage
		{
			get { return (string)_applicationInfo.GetPropertyValue("DefaultWebPage"); }
		}

		public bool CrystalReportsFromContentPaneAllowed
		{
			get { return string.Equals((string)_applicationInfo.GetPropertyValue("CrystalReportsFromContentPaneAllowed"), "true", StringComparison.OrdinalIgnoreCase); }
		}

		public void LaunchHelp(string helpFile)
		{
			Help.ShowHelp(this, Paths.HelpFolderItem(helpFile));
		}

		#endregion

		#region Shell parts

		public IActiveTaskRegistry ActiveTaskRegistry
		{
			get { return _activeTaskRegistry; }
		}

		public IMessageTargetDispatcher this[string name]
		{
			get { return (IMessageTargetDispatcher)_dispatchers[name]; }
		}

		public ImageList SmallAppImages
		{
			get { return _smallImages; }
		}

		public TreeView Tree
		{
			get { return _tree; }
		}

		public ITask StartupTask
		{
			get { return _taskBarTasks.Count > 0 ? _taskBarTasks[0] : null; }
		}

		/// <summary>
		/// Hosts a content window in a tab of the content area: a window that is a form of this
		/// process is put into the tab; the tab closes the window when it closes.
		/// </summary>
		public void AddWindow(ITask task, IContentWindow window)
		{
			TabPage page = new TabPage(window.GetName() ?? task.ShortName);
			page.Tag = window;
			Form form = Control.FromHandle(new IntPtr(window.GetWindow())) as Form;
			if (form != null)
			{
				form.TopLevel = false;
				form.FormBorderStyle = FormBorderStyle.None;
				form.Dock = DockStyle.Fill;
				page.Controls.Add(form);
			}
			_contentArea.TabPages.Add(page);
			_contentArea.SelectedTab = page;
			window.Show();
		}

		string IStatusBar.Text
		{
			get { return _statusLabel.Text; }
			set { _statusLabel.Text = value; _progress.Visible = false; }
		}

		public void ShowProgress(string text, int minimum, int maximum, int value, int step)
		{
			_statusLabel.Text = text;
			_progress.Minimum = minimum;
			_progress.Maximum = maximum;
			_progress.Value = value;
			_progress.Step = step;
			_progress.Visible = true;
		}

		public void IncrementProgress()
		{
			_progress.PerformStep();
		}

		public int IndexOfIcon(string name)
		{
			int index;
			return _iconIndexes.TryGetValue(name, out index) ? index : -1;
		}

		public int AddIconToImageList(string name, IntPtr icon)
		{
			return AddIconsToImageList(name, icon, icon);
		}

		public int AddIconsToImageList(string name, IntPtr smallIcon, IntPtr largeIcon)
		{
			int index = IndexOfIcon(name);
			if (index < 0)
			{
				_smallImages.Images.Add(Icon.FromHandle(smallIcon));
				_largeImages.Images.Add(Icon.FromHandle(largeIcon));
				index = _smallImages.Images.Count - 1;
				_iconIndexes[name] = index;
			}
			return index;
		}

		#endregion
	}
}
