/*
 * Lays out a page body of on-screen text, a main button with a tip, and a group of two read-only
 * rich text boxes, each followed by a button and a tip. It exposes their texts, their visibility
 * and the child controls themselves to the owning page. A click raises one of four out-parameter
 * events, which ask the page for a working set plus either a provider file and task ID or task
 * XML, and then hands these to SharedStaticHelpers to start the task. Nothing starts when no
 * handler is attached, or when the handler returns no working set or an empty task.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Windows.Forms.CompositeControls;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// The common body of a setup wizard page: the page's text, a main task button with its tip, and
	/// a verification group of two texts, each with a button and a tip. A button asks the page for its
	/// task through the page's handler and starts it in the desktop (EXECUTE_TASK).
	/// </summary>
	public class CommonPagePlugin : UserControl
	{
		private OnScreenTextControl _screenText;
		private Button _mainTaskButton;
		private DataEntryTipControl _mainTip;
		private GroupBox _verificationGroup;
		private RichTextBox _verificationLabel1;
		private RichTextBox _verificationLabel2;
		private Button _verifyButton1;
		private Button _verifyButton2;
		private DataEntryTipControl _tip1;
		private DataEntryTipControl _tip2;

		/// <summary>The main button starts a task of a provider file.</summary>
		public event TaskInvokerEventHandler MainTaskButtonClicked;
		/// <summary>The main button starts a task given as task XML.</summary>
		public event ReportTaskInvokerEventHandler MainButtonAsReportTask;
		/// <summary>The first verification button starts a report given as task XML.</summary>
		public event ReportTaskInvokerEventHandler VerificationButton1AsReportTask;
		/// <summary>The second verification button starts a task of a provider file.</summary>
		public event TaskInvokerEventHandler VerificationTaskButton2Clicked;

		public CommonPagePlugin()
		{
			InitializeComponent();
		}

		#region Properties
		/// <summary>
		/// The controls themselves are exposed so a page can set properties that this class doesn't
		/// wrap.
		/// </summary>
		public OnScreenTextControl ScreenTextControl { get { return _screenText; } }
		public Button MainTaskButton { get { return _mainTaskButton; } }
		public DataEntryTipControl MainTipControl { get { return _mainTip; } }
		public DataEntryTipControl TipControl1 { get { return _tip1; } }
		public DataEntryTipControl TipControl2 { get { return _tip2; } }

		public string MainTaskButtonText
		{
			get { return _mainTaskButton.Text; }
			set { _mainTaskButton.Text = value; }
		}
		public string VerificationGroupTitle
		{
			get { return _verificationGroup.Text; }
			set { _verificationGroup.Text = value; }
		}
		public string VerficationButton1Text
		{
			get { return _verifyButton1.Text; }
			set { _verifyButton1.Text = value; }
		}
		public string VerficationButton2Text
		{
			get { return _verifyButton2.Text; }
			set { _verifyButton2.Text = value; }
		}
		public string VerificationLabel1
		{
			get { return _verificationLabel1.Text; }
			set { _verificationLabel1.Text = value; }
		}
		public string VerificationLabel2
		{
			get { return _verificationLabel2.Text; }
			set { _verificationLabel2.Text = value; }
		}
		/// <summary>Rich text for the first verification text; plain text is shown as it is.</summary>
		public string VerificationLabel1AsRtf
		{
			get { return _verificationLabel1.Rtf; }
			// Goes through SetRtf, which decides between RTF and plain text.
			set { SetRtf(_verificationLabel1, value); }
		}
		public string VerificationLabel2AsRtf
		{
			get { return _verificationLabel2.Rtf; }
			set { SetRtf(_verificationLabel2, value); }
		}
		/// <summary>
		/// These toggles only change Visible; a hidden button raises no clicks.
		/// </summary>
		public bool ShowMainEntryTip
		{
			get { return _mainTip.Visible; }
			set { _mainTip.Visible = value; }
		}
		public bool ShowEntryTip1
		{
			get { return _tip1.Visible; }
			set { _tip1.Visible = value; }
		}
		public bool ShowEntryTip2
		{
			get { return _tip2.Visible; }
			set { _tip2.Visible = value; }
		}
		public bool ShowVerificationGroup
		{
			get { return _verificationGroup.Visible; }
			set { _verificationGroup.Visible = value; }
		}
		public bool ShowVerifyButton1
		{
			get { return _verifyButton1.Visible; }
			set { _verifyButton1.Visible = value; }
		}
		public bool ShowVerifyButton2
		{
			get { return _verifyButton2.Visible; }
			set { _verifyButton2.Visible = value; }
		}
		#endregion

		#region Button handlers
		private void OnMainTaskButton(object sender, EventArgs e)
		{
			// When both events are attached, the provider-file event is used and the task XML
			// event is never raised.
			if (MainTaskButtonClicked != null)
				StartProviderTask(MainTaskButtonClicked);
			else if (MainButtonAsReportTask != null)
				StartXmlTask(MainButtonAsReportTask);
		}

		private void OnVerifyButton1(object sender, EventArgs e)
		{
			if (VerificationButton1AsReportTask != null)
				StartXmlTask(VerificationButton1AsReportTask);
		}

		private void OnVerifyButton2(object sender, EventArgs e)
		{
			if (VerificationTaskButton2Clicked != null)
				StartProviderTask(VerificationTaskButton2Clicked);
		}

		private static void StartProviderTask(TaskInvokerEventHandler handler)
		{
			WorkingSet wSet;
			string sProviderFile;
			string sTaskID;
			// With several subscribers, the out values come from the last handler invoked.
			handler(out wSet, out sProviderFile, out sTaskID);
			// The provider file is not checked here; only a working set and a non-empty task ID
			// are required.
			if (wSet != null && !string.IsNullOrEmpty(sTaskID))
				SharedStaticHelpers.InvokeProviderTask(wSet, sProviderFile, sTaskID, true);
		}

		private static void StartXmlTask(ReportTaskInvokerEventHandler handler)
		{
			WorkingSet wSet;
			string sTaskXml;
			handler(out wSet, out sTaskXml);
			if (wSet != null && !string.IsNullOrEmpty(sTaskXml))
				SharedStaticHelpers.InvokeTaskFromXml(wSet, sTaskXml, true);
		}

		private static void SetRtf(RichTextBox box, string value)
		{
			// Trailing NUL characters are dropped first, so "{\rtf1 ...}\0" is still recognised by
			// its prefix and loaded as RTF; anything else goes in as plain text.
			string text = (value ?? "").TrimEnd('\0');
			if (text.StartsWith(@"{\rtf"))
				box.Rtf = text;
			else
				box.Text = text;
		}
		#endregion

		/// <summary>
		/// Inside the group each text box sits 42 pixels above its button row (18 to 60, 92 to
		/// 134), with the buttons at x 8 and the tips at x 216; the click handlers are wired here
		/// too.
		/// </summary>
		private void InitializeComponent()
		{
			_screenText = new OnScreenTextControl();
			_mainTaskButton = new Button();
			_mainTip = new DataEntryTipControl();
			_verificationGroup = new GroupBox();
			_verificationLabel1 = new RichTextBox();
			_verificationLabel2 = new RichTextBox();
			_verifyButton1 = new Button();
			_verifyButton2 = new Button();
			_tip1 = new DataEntryTipControl();
			_tip2 = new DataEntryTipControl();
			SuspendLayout();

			_screenText.Location = new Point(0, 0);
			_screenText.Size = new Size(456, 110);
			_screenText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_screenText.ShowTitle = false;
			_screenText.ShowLeftImage = false;
			_screenText.Name = "_screenText";

			_mainTaskButton.Location = new Point(8, 118);
			_mainTaskButton.Size = new Size(200, 24);
			_mainTaskButton.Name = "_mainTaskButton";
			_mainTaskButton.Click += new EventHandler(OnMainTaskButton);
			_mainTip.Location = new Point(216, 118);
			_mainTip.Size = new Size(200, 24);

			_verificationGroup.Location = new Point(0, 150);
			_verificationGroup.Size = new Size(456, 166);
			_verificationGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_verificationGroup.Name = "_verificationGroup";
			foreach (RichTextBox label in new RichTextBox[] { _verificationLabel1, _verificationLabel2 })
			{
				label.ReadOnly = true;
				label.BorderStyle = BorderStyle.None;
				label.BackColor = SystemColors.Control;
				label.Size = new Size(440, 40);
				label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			}
			_verificationLabel1.Location = new Point(8, 18);
			_verifyButton1.Location = new Point(8, 60);
			_verifyButton1.Size = new Size(200, 24);
			_verifyButton1.Name = "_verifyButton1";
			_verifyButton1.Click += new EventHandler(OnVerifyButton1);
			_tip1.Location = new Point(216, 60);
			_tip1.Size = new Size(200, 24);
			_verificationLabel2.Location = new Point(8, 92);
			_verifyButton2.Location = new Point(8, 134);
			_verifyButton2.Size = new Size(200, 24);
			_verifyButton2.Name = "_verifyButton2";
			_verifyButton2.Click += new EventHandler(OnVerifyButton2);
			_tip2.Location = new Point(216, 134);
			_tip2.Size = new Size(200, 24);
			_verificationGroup.Controls.AddRange(new Control[] { _verificationLabel1, _verifyButton1, _tip1, _verificationLabel2, _verifyButton2, _tip2 });

			Controls.AddRange(new Control[] { _screenText, _mainTaskButton, _mainTip, _verificationGroup });
			Name = "CommonPagePlugin";
			Size = new Size(456, 320);
			ResumeLayout(false);
		}
	}
}
