/*
 * Hosts one docked tip control that opens the cut, copy and paste help page inside the
 * general-info help file when clicked. The constructor first builds the child control, then points
 * it at that help file and page and sets its hover text.
 */
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Drawing;

using Sage.Business.ELNETIA.SetupCentral;
using Sage.Windows.Forms.CompositeControls;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	public class CutCopyPasteInfoControl : UserControl
	{
		private System.ComponentModel.Container components = null;
		private DataEntryTipControl cutCopyPasteTip;
		private string COPYPASTEHOVERTEXT = "Click for information on how to use the cut, copy, and paste feature.";
		private string COPYPASTEHTM = @"GeneralInfo\CutCopyPasteInfo.htm";

		/// <summary>
		/// Initializes a new instance of the <see cref="CutCopyPasteInfoControl"/> class.
		/// </summary>
		public CutCopyPasteInfoControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// SetText must run after InitializeComponent, because cutCopyPasteTip is only created
			// there and is null before.
			SetText();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Sets the text.
		/// </summary>
		private void SetText()
		{
			// The help file is the shared general-info file name joined to the supporting-files
			// folder, the same path that ChecklistTaskLauncher.LaunchPage builds.
			string strTipWinHelp = Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, SharedStaticHelpers.SETUPCENTRALGENERALCHM);
			cutCopyPasteTip.TipWindowFilePath = strTipWinHelp;
			cutCopyPasteTip.TipWindowHelpPage = COPYPASTEHTM;
			cutCopyPasteTip.SetHoverTipText(COPYPASTEHOVERTEXT);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.cutCopyPasteTip = new Sage.Windows.Forms.CompositeControls.DataEntryTipControl();
			this.SuspendLayout();
			// 
			// cutCopyPasteTip
			// 
			this.cutCopyPasteTip.BackColor = System.Drawing.SystemColors.Window;
			this.cutCopyPasteTip.Cursor = System.Windows.Forms.Cursors.Default;
			this.cutCopyPasteTip.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cutCopyPasteTip.Location = new System.Drawing.Point(0, 0);
			this.cutCopyPasteTip.Name = "cutCopyPasteTip";
			this.cutCopyPasteTip.Size = new System.Drawing.Size(32, 32);
			this.cutCopyPasteTip.TabIndex = 0;
			this.cutCopyPasteTip.TipType = Sage.Windows.Forms.CompositeControls.DataEntryTipType.None;
			this.cutCopyPasteTip.TipWindowFilePath = null;
			this.cutCopyPasteTip.TipWindowHelpPage = null;
			// 
			// CutCopyPasteInfoControl
			// 
			this.Controls.Add(this.cutCopyPasteTip);
			this.Name = "CutCopyPasteInfoControl";
			this.Size = new System.Drawing.Size(32, 32);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
