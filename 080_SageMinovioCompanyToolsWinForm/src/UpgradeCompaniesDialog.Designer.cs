namespace Sage.Minovio.CompanyToolsWinForm
{
    partial class UpgradeCompaniesDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradeCompaniesDialog));
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.helpProvider = new Sage.UI.Help.HelpProvider(this.components);
            this.upgradeCompaniesControl = new Sage.Minovio.CompanyToolsWinForm.UpgradeCompaniesControl();
            this.persistWindowStateComponent =
                new Sage.Windows.Forms.CompositeControls.PersistWindowStateComponent(this.components);
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.CausesValidation = false;
            this.pnlButtons.Controls.Add(this.btnHelp);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOk);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpProvider.SetHelpFile(this.pnlButtons, null);
            this.helpProvider.SetHelpPage(this.pnlButtons, null);
            this.pnlButtons.Location = new System.Drawing.Point(0, 365);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(583, 52);
            this.pnlButtons.TabIndex = 0;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.CausesValidation = false;
            this.helpProvider.SetHelpFile(this.btnHelp, null);
            this.helpProvider.SetHelpPage(this.btnHelp, null);
            this.btnHelp.Location = new System.Drawing.Point(501, 18);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 2;
            this.btnHelp.Text = "&Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.OnHelp);
            //
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpProvider.SetHelpFile(this.btnCancel, null);
            this.helpProvider.SetHelpPage(this.btnCancel, null);
            this.btnCancel.Location = new System.Drawing.Point(418, 18);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.helpProvider.SetHelpFile(this.btnOk, null);
            this.helpProvider.SetHelpPage(this.btnOk, null);
            this.btnOk.Location = new System.Drawing.Point(335, 18);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.OnOK);
            // 
            // helpProvider
            // 
            this.helpProvider.FormHelpFile = "Company_Tools.chm";
            this.helpProvider.FormHelpTopicPage = "Upgrade_Companies_Window\\Upgrade_Companies_Window.htm";
            this.helpProvider.Parent = null;
            // 
            // upgradeCompaniesControl
            // 
            this.upgradeCompaniesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider.SetHelpFile(this.upgradeCompaniesControl, null);
            this.helpProvider.SetHelpPage(this.upgradeCompaniesControl,
                                          "Upgrade_Companies_Window\\Upgrade_Companies_Window.htm#Company_List");
            this.upgradeCompaniesControl.HelpProviderReference = this.helpProvider;
            this.upgradeCompaniesControl.Location = new System.Drawing.Point(0, 0);
            this.upgradeCompaniesControl.Name = "upgradeCompaniesControl";
            this.upgradeCompaniesControl.Size = new System.Drawing.Size(583, 365);
            this.upgradeCompaniesControl.TabIndex = 1;
            this.upgradeCompaniesControl.SelectionStatusChanged +=
                new System.EventHandler(this.OnSelectionStatusChanged);
            // 
            // persistWindowStateComponent
            //
            this.persistWindowStateComponent.Form = this;
            this.persistWindowStateComponent.PersistenceEnabled = true;
            this.persistWindowStateComponent.SettingsFileName = "UpgradeCompaniesWindowState";
            this.persistWindowStateComponent.SettingsFolderName = "CompanyTools";
            //
            // UpgradeCompaniesDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(583, 417);
            this.Controls.Add(this.upgradeCompaniesControl);
            this.Controls.Add(this.pnlButtons);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 451);
            this.Name = "UpgradeCompaniesDialog";
            this.Text = "Upgrade Companies";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private UpgradeCompaniesControl upgradeCompaniesControl;
        private Sage.Windows.Forms.CompositeControls.PersistWindowStateComponent persistWindowStateComponent;
        private Sage.UI.Help.HelpProvider helpProvider;
        private System.Windows.Forms.Button btnHelp;
    }
}
