using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	public class SetupCentralHubTask : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private string _taskID = "";

		private bool _bHasChecklist;

		private SetupTaskState _taskState;

		private TaskStyle _taskStyle = TaskStyle.Normal;

		private bool _bShowDone;

		private TaskTimeCommitment _timeCommitment = TaskTimeCommitment.Extended;

		private SetupCentralResources _resources = new SetupCentralResources();

		private Sage.Business.ELNETIA.FormattingService _formatter;
		private System.Windows.Forms.Panel _ContentPanel;
		private System.Windows.Forms.Panel _BottomBorderPanel;
		private System.Windows.Forms.LinkLabel _ApplicationLink;
		private System.Windows.Forms.LinkLabel _DescriptionLink;
		private System.Windows.Forms.PictureBox _CompletionStatusPictureBox;
		private System.Windows.Forms.PictureBox _DurationPictureBox;
		private System.Windows.Forms.Button _ChecklistButton;
		private System.Windows.Forms.LinkLabel _DoneLink;

		public SetupCentralHubTask()
		{
			InitializeComponent();

			_CompletionStatusPictureBox.Image = _resources.CompletetedTaskImage;
			_ChecklistButton.Image = _resources.ChecklistImage;
			_DurationPictureBox.Image = _resources.LargeCommitmentImage;
			_BottomBorderPanel.BackColor = SetupCentralResources.GridLineColor;

			UpdateLinkColors();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
				if (_resources != null )
					_resources.Dispose();
			}
			
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._ContentPanel = new System.Windows.Forms.Panel();
			this._DoneLink = new System.Windows.Forms.LinkLabel();
			this._ChecklistButton = new System.Windows.Forms.Button();
			this._DurationPictureBox = new System.Windows.Forms.PictureBox();
			this._CompletionStatusPictureBox = new System.Windows.Forms.PictureBox();
			this._DescriptionLink = new System.Windows.Forms.LinkLabel();
			this._ApplicationLink = new System.Windows.Forms.LinkLabel();
			this._BottomBorderPanel = new System.Windows.Forms.Panel();
			this._ContentPanel.SuspendLayout();
			this.SuspendLayout();
			this._ContentPanel.BackColor = System.Drawing.Color.Transparent;
			this._ContentPanel.Controls.Add(this._DoneLink);
			this._ContentPanel.Controls.Add(this._ChecklistButton);
			this._ContentPanel.Controls.Add(this._DurationPictureBox);
			this._ContentPanel.Controls.Add(this._CompletionStatusPictureBox);
			this._ContentPanel.Controls.Add(this._DescriptionLink);
			this._ContentPanel.Controls.Add(this._ApplicationLink);
			this._ContentPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._ContentPanel.Location = new System.Drawing.Point(0, 0);
			this._ContentPanel.Name = "_ContentPanel";
			this._ContentPanel.Size = new System.Drawing.Size(568, 29);
			this._ContentPanel.TabIndex = 0;
			this._DoneLink.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(163)))), ((int)(((byte)(0)))));
			this._DoneLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(205)))), ((int)(((byte)(197)))));
			this._DoneLink.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._DoneLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._DoneLink.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(115)))), ((int)(((byte)(100)))));
			this._DoneLink.Location = new System.Drawing.Point(16, 0);
			this._DoneLink.Name = "_DoneLink";
			this._DoneLink.Size = new System.Drawing.Size(40, 29);
			this._DoneLink.TabIndex = 0;
			this._DoneLink.TabStop = true;
			this._DoneLink.Text = "Done?";
			this._DoneLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._DoneLink.Visible = false;
			this._DoneLink.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(115)))), ((int)(((byte)(100)))));
			this._DoneLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(OnClickDone);
			this._DoneLink.MouseEnter += new System.EventHandler(OnMouseOverDone);
			this._DoneLink.MouseLeave += new System.EventHandler(OnMouseOutDone);
			this._ChecklistButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._ChecklistButton.BackColor = System.Drawing.Color.Transparent;
			this._ChecklistButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this._ChecklistButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._ChecklistButton.ForeColor = System.Drawing.Color.Transparent;
			this._ChecklistButton.Location = new System.Drawing.Point(456, 3);
			this._ChecklistButton.Name = "_ChecklistButton";
			this._ChecklistButton.Size = new System.Drawing.Size(21, 24);
			this._ChecklistButton.TabIndex = 3;
			this._ChecklistButton.Visible = false;
			this._ChecklistButton.Click += new System.EventHandler(OnClickChecklist);
			this._DurationPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._DurationPictureBox.Location = new System.Drawing.Point(527, 5);
			this._DurationPictureBox.Name = "_DurationPictureBox";
			this._DurationPictureBox.Size = new System.Drawing.Size(19, 19);
			this._DurationPictureBox.TabIndex = 4;
			this._DurationPictureBox.TabStop = false;
			this._CompletionStatusPictureBox.Location = new System.Drawing.Point(26, 6);
			this._CompletionStatusPictureBox.Name = "_CompletionStatusPictureBox";
			this._CompletionStatusPictureBox.Size = new System.Drawing.Size(19, 17);
			this._CompletionStatusPictureBox.TabIndex = 2;
			this._CompletionStatusPictureBox.TabStop = false;
			this._CompletionStatusPictureBox.Visible = false;
			this._DescriptionLink.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(163)))), ((int)(((byte)(0)))));
			this._DescriptionLink.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._DescriptionLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(205)))), ((int)(((byte)(197)))));
			this._DescriptionLink.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._DescriptionLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._DescriptionLink.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(115)))), ((int)(((byte)(100)))));
			this._DescriptionLink.Location = new System.Drawing.Point(216, 0);
			this._DescriptionLink.Name = "_DescriptionLink";
			this._DescriptionLink.Size = new System.Drawing.Size(208, 29);
			this._DescriptionLink.TabIndex = 2;
			this._DescriptionLink.TabStop = true;
			this._DescriptionLink.Text = "DescriptionLink";
			this._DescriptionLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._DescriptionLink.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(115)))), ((int)(((byte)(100)))));
			this._DescriptionLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(OnLinkClick);
			this._DescriptionLink.MouseEnter += new System.EventHandler(OnMouseOverLink);
			this._DescriptionLink.MouseLeave += new System.EventHandler(OnMouseOutLink);
			this._ApplicationLink.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(163)))), ((int)(((byte)(0)))));
			this._ApplicationLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(205)))), ((int)(((byte)(197)))));
			this._ApplicationLink.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._ApplicationLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._ApplicationLink.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(115)))), ((int)(((byte)(100)))));
			this._ApplicationLink.Location = new System.Drawing.Point(80, 0);
			this._ApplicationLink.Name = "_ApplicationLink";
			this._ApplicationLink.Size = new System.Drawing.Size(136, 29);
			this._ApplicationLink.TabIndex = 1;
			this._ApplicationLink.TabStop = true;
			this._ApplicationLink.Text = "ApplicationLink";
			this._ApplicationLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._ApplicationLink.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(115)))), ((int)(((byte)(100)))));
			this._ApplicationLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(OnLinkClick);
			this._ApplicationLink.MouseEnter += new System.EventHandler(OnMouseOverLink);
			this._ApplicationLink.MouseLeave += new System.EventHandler(OnMouseOutLink);
			this._BottomBorderPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(148)))), ((int)(((byte)(141)))));
			this._BottomBorderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._BottomBorderPanel.Location = new System.Drawing.Point(0, 29);
			this._BottomBorderPanel.Name = "_BottomBorderPanel";
			this._BottomBorderPanel.Size = new System.Drawing.Size(568, 1);
			this._BottomBorderPanel.TabIndex = 1;
			this.Controls.Add(this._BottomBorderPanel);
			this.Controls.Add(this._ContentPanel);
			this.Name = "SetupCentralHubTask";
			this.Size = new System.Drawing.Size(568, 30);
			this.Paint += new System.Windows.Forms.PaintEventHandler(Control_Paint);
			this._ContentPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void OnMouseOverLink(object sender, System.EventArgs e)
		{
			_ApplicationLink.LinkColor = SetupCentralResources.LinkHoverColor;
			_DescriptionLink.LinkColor = SetupCentralResources.LinkHoverColor;
		}

		private void OnMouseOutLink(object sender, System.EventArgs e)
		{
			_ApplicationLink.LinkColor = SetupCentralResources.LinkDefaultColor;
			_DescriptionLink.LinkColor = SetupCentralResources.LinkDefaultColor;
		}

		private void OnLinkClick(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if (TaskClicked != null)
				TaskClicked(this, new SetupCentralTaskClickedEventArgs(_taskID));
		}

		private void OnMouseOverDone(object sender, System.EventArgs e)
		{
			_DoneLink.LinkColor = SetupCentralResources.LinkHoverColor;
		}

		private void OnMouseOutDone(object sender, System.EventArgs e)
		{
			_DoneLink.LinkColor = SetupCentralResources.LinkDefaultColor;
		}

		private void OnClickDone(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if (DoneClicked != null)
				DoneClicked(this, new SetupCentralTaskClickedEventArgs(_taskID));
		}

		private void OnClickChecklist(object sender, System.EventArgs e)
		{
			if (ChecklistClicked != null)
				ChecklistClicked(this, new SetupCentralTaskClickedEventArgs(_taskID));
		}

		private void Control_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int nPadding = 7;
			int xPosition;

			xPosition = _ApplicationLink.Location.X - nPadding;
			e.Graphics.DrawLine(_resources.DashedLinePen, xPosition, 0, xPosition, this.Height);

			if (TaskStyle == Sage.Windows.Forms.ELNETIA.SetupCentral.TaskStyle.Normal)
			{
				xPosition = _DescriptionLink.Location.X - nPadding;
				e.Graphics.DrawLine(_resources.DashedLinePen,  xPosition, 0, xPosition, this.Height);

				xPosition = _DescriptionLink.Location.X + _DescriptionLink.Width + nPadding;
				e.Graphics.DrawLine(_resources.DashedLinePen,  xPosition, 0, xPosition, this.Height);

				xPosition = xPosition + (this.Width - xPosition)/2;
				e.Graphics.DrawLine(_resources.DashedLinePen,  xPosition, 0, xPosition, this.Height);
			}

		}

		#endregion

		#region Events

		public event TaskClickedEvent TaskClicked;

		public event TaskClickedEvent ChecklistClicked;

		public event TaskClickedEvent DoneClicked;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the TaskID for the task.
		/// </summary>
		public string TaskID
		{
			get { return _taskID; }
			set { _taskID = value; }
		}

		/// <summary>
		/// Gets or sets the TaskState for the task.
		/// </summary>
		public SetupTaskState TaskState
		{
			get { return _taskState; }
			set 
			{ 
				_taskState = value;
				UpdateCompletionStatus();
			}
		}
		
		/// <summary>
		/// Gets or sets whether to show the Done link for a task in progress.
		/// </summary>
		public bool ShowDone
		{
			get { return _bShowDone; }
			set 
			{ 
				_bShowDone = value;
				UpdateCompletionStatus();
			}
		}

		/// <summary>
		/// Gets or sets whether to show checklist button.
		/// </summary>
		public bool HasChecklist
		{
			get { return _bHasChecklist; }
			set 
			{ 
				_bHasChecklist = value;
				UpdateChecklistButton();
			}
		}

		/// <summary>
		/// Gets or sets the application name for the task.
		/// </summary>
		public string TaskName
		{
			get 
			{ 
				if (_ApplicationLink != null)
					return _ApplicationLink.Text;
				return "";
			}
			set 
			{ 
				if (_ApplicationLink!= null)
					_ApplicationLink.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the task description.
		/// </summary>
		public string TaskDescription
		{
			get 
			{ 
				if (_DescriptionLink != null)
					return _DescriptionLink.Text;
				return "";
			}
			set 
			{ 
				if (_DescriptionLink != null)
					_DescriptionLink.Text = Formatter.ReplaceDescriptions(value);
			}
		}

		/// <summary>
		/// Gets or sets the task time commitment.
		/// </summary>
		public TaskTimeCommitment TimeCommitment
		{
			get { return _timeCommitment; }
			set 
			{ 
				_timeCommitment = value;
				UpdateTimeCommitmentImage();
			}
		}

		/// <summary>
		/// Gets or sets the task style.
		/// </summary>
		public TaskStyle TaskStyle
		{
			get { return _taskStyle; }
			set 
			{ 
				_taskStyle = value;
				UpdateTimeCommitmentImage();
				if (_taskStyle == TaskStyle.Normal)
					_DescriptionLink.Visible = true;
				else
					_DescriptionLink.Visible = false;
			}
		}

		#endregion

		#region Private Methods

		private Sage.Business.ELNETIA.FormattingService Formatter
		{
			get
			{
				if (_formatter == null )
				{
					_formatter = new Sage.Business.ELNETIA.FormattingService();
				}
				return _formatter;
			}
		}

		private void UpdateTimeCommitmentImage()
		{
			if (_DurationPictureBox != null)
			{
				if (TaskStyle == TaskStyle.Normal)
				{
					if (TimeCommitment == TaskTimeCommitment.Moderate)
					{
						_DurationPictureBox.Image = _resources.ModerateCommitmentImage;
					}
					else
					{
						_DurationPictureBox.Image = _resources.LargeCommitmentImage;
					}
					_DurationPictureBox.Visible = true;
				}
				else
				{
					_DurationPictureBox.Visible = false;
				}
			}
		}

		private void UpdateChecklistButton()
		{
			if (_ChecklistButton != null)
			{
				if (TaskStyle == TaskStyle.Normal)
				{
					_ChecklistButton.Visible = HasChecklist;
				}
				else
				{
					_ChecklistButton.Visible = false;
				}
			}
		}

		private void UpdateCompletionStatus()
		{
			if (_taskState == SetupTaskState.Completed)
			{
				_CompletionStatusPictureBox.Visible = true;
				_DoneLink.Visible = false;
			}
			else if (_taskState == SetupTaskState.InProgress)
			{
				_CompletionStatusPictureBox.Visible = false;
				_DoneLink.Visible = ShowDone;
			}
			else
			{
				_CompletionStatusPictureBox.Visible = false;
				_DoneLink.Visible = false;
			}
		}

		private void UpdateLinkColors()
		{
			foreach (System.Windows.Forms.Control ctrl in _ContentPanel.Controls)
			{
				if (ctrl is System.Windows.Forms.LinkLabel)
				{
					(ctrl as System.Windows.Forms.LinkLabel).ActiveLinkColor = SetupCentralResources.LinkHoverColor;
					(ctrl as System.Windows.Forms.LinkLabel).DisabledLinkColor = SetupCentralResources.LinkDisabledColor;
					(ctrl as System.Windows.Forms.LinkLabel).VisitedLinkColor = SetupCentralResources.LinkDefaultColor;
					(ctrl as System.Windows.Forms.LinkLabel).LinkColor = SetupCentralResources.LinkDefaultColor;
				}
			}
		}
		#endregion

	}

	#region Event classes

	public sealed class SetupCentralTaskClickedEventArgs
	{
		private string _taskID;

		#region Constructors

		/// <summary>
		/// Creates a new instance of the <see cref="SetupCentralTaskClickedEventArgs"/>.
		/// </summary>
		/// <param name="strTaskID">The ID of the task.</param>
		public SetupCentralTaskClickedEventArgs(string strTaskID)
		{
			_taskID = strTaskID;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the task ID.
		/// </summary>
		public string TaskID
		{
			get { return _taskID; }
		}
		#endregion
	}

	#endregion
}
