using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Sage.AOF;
using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// The hub of Setup Central: one row for each setup task of the configuration, in order, with its
	/// title, description, time and state. A click on a row asks the frame to open the task; Done
	/// records it completed; the checklist link opens its required information page.
	/// </summary>
	public class SetupCentralHub : UserControl
	{
		private readonly ConfigurationService _config = new ConfigurationService();
		private readonly SetupCentralResources _resources = new SetupCentralResources();
		private readonly Hashtable _rows = new Hashtable();
		private readonly Panel _tasks = new Panel();
		private WorkingSet _workingSet;

		public event TaskClickedEvent TaskClicked;

		public event EventHandler FinishLater;

		public SetupCentralHub()
		{
			BackColor = Color.White;
			Label caption = new Label { Text = _resources.GetString("SetupCentralCaption"), Dock = DockStyle.Top, Height = 40, Font = new Font("Arial", 14F), Padding = new Padding(10, 8, 0, 0) };
			Button finishLater = new Button { Text = "Finish &Later", Dock = DockStyle.Bottom, Height = 28 };
			finishLater.Click += delegate
			{
				if (FinishLater != null)
				{
					FinishLater(this, EventArgs.Empty);
				}
			};
			_tasks.Dock = DockStyle.Fill;
			_tasks.AutoScroll = true;
			Controls.Add(_tasks);
			Controls.Add(finishLater);
			Controls.Add(caption);
			LoadTasks();
		}

		public WorkingSet WorkingSet
		{
			get { return _workingSet; }
			set { _workingSet = value; }
		}

		/// <summary>Shows the task's state as recorded now.</summary>
		public void RefreshTask(string taskID)
		{
			SetupCentralHubTask row = (SetupCentralHubTask)_rows[taskID];
			if (row != null)
			{
				row.TaskState = _config.GetSetupTaskState(taskID);
			}
		}

		private void LoadTasks()
		{
			string[] ids = _config.SetupTasks;
			for (int i = ids.Length - 1; i >= 0; i--)
			{
				XmlElement task = (XmlElement)_config.GetTaskConfiguration(ids[i]);
				SetupCentralHubTask row = new SetupCentralHubTask();
				row.TaskID = ids[i];
				row.TaskName = task.GetAttribute("Title");
				row.TaskDescription = task.GetAttribute("Description");
				row.HasChecklist = task.GetAttribute("Checklist").Length > 0;
				row.ShowDone = true;
				row.TaskStyle = i == ids.Length - 1 ? TaskStyle.Final : TaskStyle.Normal;
				if (task.GetAttribute("TimeCommitment").Length > 0)
				{
					row.TimeCommitment = (TaskTimeCommitment)Enum.Parse(typeof(TaskTimeCommitment), task.GetAttribute("TimeCommitment"), true);
				}
				row.TaskState = _config.GetSetupTaskState(ids[i]);
				row.Dock = DockStyle.Top;
				// Mono's LinkLabel puts the link area of a centred text lower than the text, which it clips to that area:
				// the row's title, description and Done? showed cut off and took no click. Each draws its text at its top,
				// one line high in the middle of the row: the line as the label measures it, which can be taller than
				// Font.Height (a label too low for its line draws nothing).
				foreach (LinkLabel link in row.Controls["_ContentPanel"].Controls.OfType<LinkLabel>())
				{
					link.TextAlign = ContentAlignment.TopLeft;
					int lineHeight = link.PreferredHeight;
					link.SetBounds(link.Left, (link.Height - lineHeight) / 2, link.Width, lineHeight);
				}
				row.TaskClicked += delegate(object sender, SetupCentralTaskClickedEventArgs args)
				{
					if (TaskClicked != null)
					{
						TaskClicked(this, args);
					}
				};
				row.DoneClicked += delegate(object sender, SetupCentralTaskClickedEventArgs args)
				{
					_config.SetSetupTaskState(args.TaskID, SetupTaskState.Completed);
					RefreshTask(args.TaskID);
				};
				row.ChecklistClicked += delegate(object sender, SetupCentralTaskClickedEventArgs args)
				{
					if (_workingSet != null && _workingSet.Contains("ChecklistTaskLauncher"))
					{
						((ChecklistTaskLauncher)_workingSet.GetValue("ChecklistTaskLauncher")).LaunchChecklist(args.TaskID);
					}
				};
				_rows[ids[i]] = row;
				_tasks.Controls.Add(row);
			}
		}
	}
}
