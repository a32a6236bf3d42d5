namespace Sage.Minovio.CompanyToolsWinForm
{
    partial class UpgradeCompaniesControl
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
            Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo styleInfo1 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo();
            this.companyList = new Syncfusion.Windows.Forms.Tools.TreeViewAdv();
            this.pnlInstructions = new System.Windows.Forms.Panel();
            this.rtfInstructions = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.companyList)).BeginInit();
            this.pnlInstructions.SuspendLayout();
            this.SuspendLayout();
            // 
            // companyList
            // 
            this.companyList.BackColor = System.Drawing.Color.Transparent;
            this.companyList.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            styleInfo1.EnsureDefaultOptionedChild = true;
            styleInfo1.InteractiveCheckBox = true;
            styleInfo1.ShowCheckBox = true;
            styleInfo1.ShowOptionButton = false;
            styleInfo1.ThemesEnabled = true;
            this.companyList.BaseStylePairs.AddRange(new Syncfusion.Windows.Forms.Tools.StyleNamePair[] {
            new Syncfusion.Windows.Forms.Tools.StyleNamePair("Standard", styleInfo1)});
            this.companyList.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.companyList.CausesValidation = false;
            this.companyList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.companyList.FullRowSelect = true;
            this.companyList.HelpTextControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.companyList.HelpTextControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.companyList.HelpTextControl.Location = new System.Drawing.Point(0, 0);
            this.companyList.HelpTextControl.Name = "helpText";
            this.companyList.HelpTextControl.Size = new System.Drawing.Size(50, 17);
            this.companyList.HelpTextControl.TabIndex = 0;
            this.companyList.HelpTextControl.Text = "help text";
            this.companyList.HideSelection = false;
            this.companyList.InteractiveCheckBoxes = true;
            this.companyList.Location = new System.Drawing.Point(0, 31);
            this.companyList.Name = "companyList";
            this.companyList.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.companyList.SelectedNodeBackground = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.None, System.Drawing.SystemColors.HighlightText, System.Drawing.SystemColors.Highlight);
            this.companyList.ShowCheckBoxes = true;
            this.companyList.Size = new System.Drawing.Size(604, 316);
            this.companyList.TabIndex = 0;
            this.companyList.Text = "treeViewAdv1";
            this.companyList.ThemesEnabled = true;
            this.companyList.ToolTipControl.BackColor = System.Drawing.SystemColors.Info;
            this.companyList.ToolTipControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.companyList.ToolTipControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.companyList.ToolTipControl.Location = new System.Drawing.Point(0, 0);
            this.companyList.ToolTipControl.Name = "toolTip";
            this.companyList.ToolTipControl.Size = new System.Drawing.Size(41, 17);
            this.companyList.ToolTipControl.TabIndex = 1;
            this.companyList.ToolTipControl.Text = "toolTip";
            this.companyList.TransparentControls = true;
            this.companyList.AfterCheck += new Syncfusion.Windows.Forms.Tools.TreeNodeAdvEventHandler(this.OnAfterCheck);
            // 
            // pnlInstructions
            // 
            this.pnlInstructions.AutoSize = true;
            this.pnlInstructions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlInstructions.Controls.Add(this.rtfInstructions);
            this.pnlInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInstructions.Location = new System.Drawing.Point(0, 0);
            this.pnlInstructions.Name = "pnlInstructions";
            this.pnlInstructions.Size = new System.Drawing.Size(604, 31);
            this.pnlInstructions.TabIndex = 1;
            // 
            // rtfInstructions
            // 
            this.rtfInstructions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtfInstructions.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.rtfInstructions.Location = new System.Drawing.Point(0, 0);
            this.rtfInstructions.Name = "rtfInstructions";
            this.rtfInstructions.ReadOnly = true;
            this.rtfInstructions.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtfInstructions.Size = new System.Drawing.Size(604, 28);
            this.rtfInstructions.TabIndex = 1;
            this.rtfInstructions.TabStop = false;
            this.rtfInstructions.Text = "";
            this.rtfInstructions.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.OnContentResized);
            // 
            // UpgradeCompaniesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.companyList);
            this.Controls.Add(this.pnlInstructions);
            this.Name = "UpgradeCompaniesControl";
            this.Size = new System.Drawing.Size(604, 347);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Resize += new System.EventHandler(this.OnResize);
            ((System.ComponentModel.ISupportInitialize)(this.companyList)).EndInit();
            this.pnlInstructions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Syncfusion.Windows.Forms.Tools.TreeViewAdv companyList;
        private System.Windows.Forms.Panel pnlInstructions;
        private System.Windows.Forms.RichTextBox rtfInstructions;
    }
}
