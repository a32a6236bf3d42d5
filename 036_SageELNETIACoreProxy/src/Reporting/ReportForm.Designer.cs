namespace Sage.ELNETIA.CoreProxy.Reporting {
    using System;
    
    
    partial class ReportForm {
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The ReportUserControl object where the report gets displayed.
		/// </summary>
		private Sage_MINOVIO_Core.ReportUserControl ctlReportUserControl;

		/// <summary>
		/// Button to display the page setup.
		/// </summary>
		private System.Windows.Forms.Button buttonPageSetup;

		/// <summary>
		/// Button to close the report form.
		/// </summary>
		private System.Windows.Forms.Button buttonClose;

		/// <summary>
		/// Keeps track of where the form was last closed.
		/// </summary>
		private Sage.MINOVIO.Core.Utilities.RememberFormPosition.RememberFormPosition rememberFormPosition1;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportForm));
			this.ctlReportUserControl = new Sage_MINOVIO_Core.ReportUserControl();
			this.buttonPageSetup = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.rememberFormPosition1 = new Sage.MINOVIO.Core.Utilities.RememberFormPosition.RememberFormPosition(this.components);
			((System.ComponentModel.ISupportInitialize)(this.rememberFormPosition1)).BeginInit();
			this.SuspendLayout();
			// 
			// ctlReportUserControl
			// 
			this.ctlReportUserControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.ctlReportUserControl.DisplayBackgroundEdge = true;
			this.ctlReportUserControl.DisplayToolbar = true;
			this.ctlReportUserControl.EnableDrillDown = true;
			this.ctlReportUserControl.EnableRefresh = true;
			this.ctlReportUserControl.EnableToolTips = true;
			this.ctlReportUserControl.Location = new System.Drawing.Point(12, 12);
			this.ctlReportUserControl.Name = "ctlReportUserControl";
			this.ctlReportUserControl.ReuseParameterValuesOnRefresh = false;
			this.ctlReportUserControl.ShowCloseButton = true;
			this.ctlReportUserControl.ShowCopyButton = true;
			this.ctlReportUserControl.ShowExportButton = true;
			this.ctlReportUserControl.ShowGotoPageButton = true;
			this.ctlReportUserControl.ShowPageNavigateButtons = true;
			this.ctlReportUserControl.ShowParameterPanelButton = true;
			this.ctlReportUserControl.ShowPrintButton = true;
			this.ctlReportUserControl.ShowRefreshButton = true;
			this.ctlReportUserControl.ShowTextSearchButton = true;
			this.ctlReportUserControl.ShowZoomButton = true;
			this.ctlReportUserControl.Size = new System.Drawing.Size(976, 449);
			this.ctlReportUserControl.TabIndex = 2;
			this.ctlReportUserControl.ToolPanelView = Sage.MINOVIO.Core.Reporting.ToolPanelViewType.GroupTree;
			// 
			// buttonPageSetup
			// 
			this.buttonPageSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonPageSetup.Location = new System.Drawing.Point(801, 470);
			this.buttonPageSetup.Name = "buttonPageSetup";
			this.buttonPageSetup.Size = new System.Drawing.Size(90, 23);
			this.buttonPageSetup.TabIndex = 1;
			this.buttonPageSetup.Text = "Page Setup";
			this.buttonPageSetup.UseVisualStyleBackColor = true;
			this.buttonPageSetup.Visible = false;
			this.buttonPageSetup.Click += new System.EventHandler(this.buttonPageSetup_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.Location = new System.Drawing.Point(900, 470);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(90, 23);
			this.buttonClose.TabIndex = 0;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// rememberFormPosition1
			// 
			this.rememberFormPosition1.Form = this;
			this.rememberFormPosition1.StorageName = null;
			// 
			// ReportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1000, 500);
			this.Controls.Add(this.ctlReportUserControl);
			this.Controls.Add(this.buttonPageSetup);
			this.Controls.Add(this.buttonClose);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ReportForm";
			this.Text = "ReportForm";
			this.Activated += new System.EventHandler(this.ReportForm_Activated);
			this.Deactivate += new System.EventHandler(this.ReportForm_Deactivate);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ReportForm_FormClosed);
			this.Shown += new System.EventHandler(this.ReportForm_Shown);
			this.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rememberFormPosition1)).EndInit();
		}
    }
}
