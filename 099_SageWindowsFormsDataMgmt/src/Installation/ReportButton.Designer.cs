namespace Sage.Windows.Forms.DataMgmt.Installation
{
    partial class ReportButton
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ViewReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ViewReportToolStripMenuItem,
            this.SaveReportToolStripMenuItem});
            this.contextMenuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Table;
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuStrip1.Size = new System.Drawing.Size(143, 48);
            this.contextMenuStrip1.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip1_Closed);
            // 
            // ViewReportToolStripMenuItem
            // 
            this.ViewReportToolStripMenuItem.Name = "ViewReportToolStripMenuItem";
            this.ViewReportToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.ViewReportToolStripMenuItem.Text = "View report";
            this.ViewReportToolStripMenuItem.Click += new System.EventHandler(this.ViewReportToolStripMenuItem_Click);
            // 
            // SaveReportToolStripMenuItem
            // 
            this.SaveReportToolStripMenuItem.Name = "SaveReportToolStripMenuItem";
            this.SaveReportToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.SaveReportToolStripMenuItem.Text = "Save report";
            this.SaveReportToolStripMenuItem.Click += new System.EventHandler(this.SaveReportToolStripMenuItem_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.SetToolTip(this, "Click to save or print the report.");
            this.Click += new System.EventHandler(this.ReportButton_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReportButton_Paint);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ViewReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveReportToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
