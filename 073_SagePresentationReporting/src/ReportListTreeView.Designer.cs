namespace Sage.Presentation.Reporting
{
    partial class ReportListTreeView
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
			if (disposing)
			{
                if(treeViewDragHighlightTracker != null) {
                    this.treeViewDragHighlightTracker.QueryAllowedPositionsForNode -= new Syncfusion.Windows.Forms.Tools.QueryAllowedPositionsEventHandler(this.TreeDragDrop_QueryAllowedPositionsForNode);
                    this.treeViewDragHighlightTracker = null;
                }

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo treeNodeAdvStyleInfo1 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo();
            this.treeNodeContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuMove = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.reportTree = new Syncfusion.Windows.Forms.Tools.TreeViewAdv();
            this.treeNodeContext.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reportTree)).BeginInit();
            this.SuspendLayout();
            // 
            // treeNodeContext
            // 
            this.treeNodeContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuMove,
            this.menuDelete});
            this.treeNodeContext.Name = "treeNodeContext";
            this.treeNodeContext.Size = new System.Drawing.Size(118, 48);
            // 
            // menuMove
            // 
            this.menuMove.Name = "menuMove";
            this.menuMove.Size = new System.Drawing.Size(117, 22);
            this.menuMove.Text = "Move";
            this.menuMove.Click += new System.EventHandler(this.OnMove);
            // 
            // menuDelete
            // 
            this.menuDelete.Name = "menuDelete";
            this.menuDelete.Size = new System.Drawing.Size(117, 22);
            this.menuDelete.Text = "Delete";
            // 
            // reportTree
            // 
            this.reportTree.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            treeNodeAdvStyleInfo1.EnsureDefaultOptionedChild = true;
            treeNodeAdvStyleInfo1.ThemesEnabled = true;
            this.reportTree.BaseStylePairs.AddRange(new Syncfusion.Windows.Forms.Tools.StyleNamePair[] {
            new Syncfusion.Windows.Forms.Tools.StyleNamePair("Standard", treeNodeAdvStyleInfo1)});
            this.reportTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportTree.AfterSelect += new System.EventHandler(this.reportTree_AfterSelect);
            this.reportTree.HelpTextControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.reportTree.HelpTextControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.reportTree.HelpTextControl.Location = new System.Drawing.Point(0, 0);
            this.reportTree.HelpTextControl.Name = "helpText";
            this.reportTree.HelpTextControl.Size = new System.Drawing.Size(58, 20);
            this.reportTree.HelpTextControl.TabIndex = 0;
            this.reportTree.HelpTextControl.Text = "help text";
            this.reportTree.Location = new System.Drawing.Point(0, 0);
            this.reportTree.Name = "reportTree";
            this.reportTree.Size = new System.Drawing.Size(183, 219);
            this.reportTree.TabIndex = 1;
            this.reportTree.Text = "Reports";
            this.reportTree.ThemesEnabled = true;
            this.reportTree.ToolTipControl.BackColor = System.Drawing.SystemColors.Info;
            this.reportTree.ToolTipControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.reportTree.ToolTipControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.reportTree.ToolTipControl.Location = new System.Drawing.Point(0, 0);
            this.reportTree.ToolTipControl.Name = "toolTip";
            this.reportTree.ToolTipControl.Size = new System.Drawing.Size(48, 20);
            this.reportTree.ToolTipControl.TabIndex = 1;
            this.reportTree.ToolTipControl.Text = "toolTip";
            // 
            // ReportListTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.reportTree);
            this.Name = "ReportListTreeView";
            this.Size = new System.Drawing.Size(183, 219);
            this.treeNodeContext.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.reportTree)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        private System.Windows.Forms.ContextMenuStrip treeNodeContext;
        private System.Windows.Forms.ToolStripMenuItem menuMove;
        private System.Windows.Forms.ToolStripMenuItem menuDelete;
        private Syncfusion.Windows.Forms.Tools.TreeViewAdv reportTree;
	}
}
