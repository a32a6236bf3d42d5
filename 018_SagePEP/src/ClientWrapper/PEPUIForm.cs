/*
 * Shows a small dialog that decides on load whether PEP data may be collected and, if so, collects
 * it, then lets the user upload it or write it as XML to a file. The Load handler creates the
 * single engine instance that every later handler uses, so the buttons depend on Load having run
 * first. The check type and migration values passed to the constructor are kept in fields and
 * forwarded unchanged to the collect call. Any failed gate in Load routes through disAllowPEP,
 * which leaves only the status text active.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Sage.PEP.Properties;

namespace Sage.PEP.ClientWrapper
{
    public class PEPUIForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created in the Load handler, not the constructor, and shared by the upload and write
        /// handlers.
        /// </summary>
        PEPEngine m_pepEngine = null;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.CheckBox m_cbOutput;
        private System.Windows.Forms.TextBox m_textboxFile;
        private System.Windows.Forms.StatusStrip stsStrip;
        private System.Windows.Forms.ToolStripStatusLabel stsLabel;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.Button btnUpload;

        private const string RESULT_SUCCESS = "UPLOAD_OK";

        /// <summary>
        /// Defaults to the accounting check when the form is built with no check type.
        /// </summary>
        private string checkType = Resources.AccountingCheck;

        /// <summary>
        /// The migration fields stay empty strings and the counts stay zero unless the
        /// seven-argument constructor is used.
        /// </summary>
        private string _migrationType = string.Empty;
        private string _migrationSource = string.Empty;
        private string _migrationTarget = string.Empty;
        private short _failureCount;
        private short _successCount;
        private string _migrationResult = string.Empty;

        public PEPUIForm()
        {
            InitializeComponent();
        }

        public PEPUIForm(string pepCheckType)
        {
            InitializeComponent();
            checkType = pepCheckType;
        }

        public PEPUIForm(string pepCheckType, string migrationType,
            string migrationSource, string migrationTarget, short failureCount,
            short successCount, string migrationResult)
        {
            InitializeComponent();

            checkType = pepCheckType;
            _migrationType = migrationType;
            _migrationSource = migrationSource;
            _migrationTarget = migrationTarget;
            _failureCount = failureCount;
            _successCount = successCount;
            _migrationResult = migrationResult;
        }

        private void PEPUIForm_Load(object sender, System.EventArgs e)
        {
            m_pepEngine = new PEPEngine();

            m_pepEngine.GetPEPSettings();

            // Both version comparisons run before the opt-out check, so both are evaluated even
            // for an opted-out customer.
            bool minovioAlreadyCollected = m_pepEngine.CompareMINOVIOVersions();
            bool estAlreadyCollected = m_pepEngine.CompareEstVersions();

            if (m_pepEngine.GetCustomerOptOut())
            {
                disAllowPEP("Customer has opted out of PEP.");
                return;
            }

            // Only the check type that matches the current run is tested against its version. A
            // check type that matches neither resource string skips this gate entirely.
            if ((checkType == Resources.AccountingCheck) &&
                (minovioAlreadyCollected == true))
            {
                disAllowPEP("PEP data has been collected for MINOVIO version '" +
                    m_pepEngine.ReportMINOVIOVersion() + "'.");
                return;
            }
            else if ((checkType == Resources.EstimatingCheck) &&
                     (estAlreadyCollected == true))
            {
                disAllowPEP("PEP data has been collected for Estimating version '" +
                    m_pepEngine.ReportEstVersion() + "'.");
                return;
            }

            if (m_pepEngine.GetPEPRegistryDisable())
            {
                disAllowPEP("PEP data collection has been disabled in the registry.");
                return;
            }

            if (m_pepEngine.GetPEPGloballyDisabled())
            {
                disAllowPEP("PEP has been globally disabled.");
                return;
            }

            // The application id is set on the engine before the stopped check runs.
            m_pepEngine.SetApplicationId(m_pepEngine.GetApplicationId());

            if (m_pepEngine.GetPEPStopped())
            {
                disAllowPEP("PEP has been stopped for this application.");
                return;
            }

            // Reached only when every earlier gate passed, so the upload and write buttons stay
            // enabled only for collected data.
            m_pepEngine.CollectPEPData(checkType, _migrationType, _migrationSource, _migrationTarget, _failureCount, _successCount, _migrationResult);

            stsLabel.Text = "Data collected; ready to upload.";
        }

        private void m_cbOutput_CheckedChanged(object sender, System.EventArgs e)
        {
            // Checked shows and enables the file label and path box, and unchecked hides them
            // again. The designer starts both hidden, with the box disabled.
            bool hideFile = m_cbOutput.Checked;

            this.lblFile.Visible = hideFile;
            this.m_textboxFile.Visible = hideFile;
            this.m_textboxFile.Enabled = hideFile;
        }

        private void btnUpload_Click(object sender, System.EventArgs e)
        {
            stsLabel.Text = "Upload in progress...";
            // Pumps pending messages so the status text repaints before the upload call blocks the
            // UI thread.
            Application.DoEvents();

            string result = m_pepEngine.UploadPEPData();

            // Only the exact string "UPLOAD_OK" counts as success. Any other returned text is
            // shown after the failure prefix.
            if (result != RESULT_SUCCESS)
            {
                stsLabel.Text = "Upload failed: " + result;
            }
            else
            {
                stsLabel.Text = "Upload succeeded.";
            }

            Application.DoEvents();
        }

        private void btnWrite_Click(object sender, System.EventArgs e)
        {
            // With the box unchecked, the button does nothing. The path defaults to the designer's
            // value unless the user edits it.
            if (m_cbOutput.Checked)
            {
                string outFile = m_textboxFile.Text;

                // An existing file at the path is removed first, so the engine's XML replaces it
                // rather than being merged with it.
                if (File.Exists(outFile))
                {
                    File.Delete(outFile);
                }

                StreamWriter sw = File.CreateText(outFile);
                sw.Write(m_pepEngine.GetPEPXml());
                sw.Flush();
                sw.Close();
            }
        }

        /// <summary>
        /// Disables the checkbox and both buttons. The path box becomes unreachable because only
        /// the now-disabled checkbox can enable it.
        /// </summary>
        private void disAllowPEP(string message)
        {
            this.stsLabel.Text = message;
            this.m_cbOutput.Enabled = false;
            this.btnWrite.Enabled = false;
            this.btnUpload.Enabled = false;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on the explicit-dispose path, and only
            // when it exists.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnWrite = new System.Windows.Forms.Button();
            this.m_cbOutput = new System.Windows.Forms.CheckBox();
            this.m_textboxFile = new System.Windows.Forms.TextBox();
            this.stsStrip = new System.Windows.Forms.StatusStrip();
            this.stsLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblFile = new System.Windows.Forms.Label();
            this.btnUpload = new System.Windows.Forms.Button();
            this.stsStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnWrite
            // 
            this.btnWrite.Location = new System.Drawing.Point(313, 7);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(75, 23);
            this.btnWrite.TabIndex = 18;
            this.btnWrite.Text = "Write XML";
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // m_cbOutput
            // 
            this.m_cbOutput.AutoSize = true;
            this.m_cbOutput.Location = new System.Drawing.Point(16, 13);
            this.m_cbOutput.Name = "m_cbOutput";
            this.m_cbOutput.Size = new System.Drawing.Size(83, 17);
            this.m_cbOutput.TabIndex = 11;
            this.m_cbOutput.Text = "Output XML";
            this.m_cbOutput.UseVisualStyleBackColor = true;
            this.m_cbOutput.CheckedChanged += new System.EventHandler(this.m_cbOutput_CheckedChanged);
            // 
            // m_textboxFile
            // 
            this.m_textboxFile.Enabled = false;
            this.m_textboxFile.Location = new System.Drawing.Point(139, 11);
            this.m_textboxFile.Name = "m_textboxFile";
            this.m_textboxFile.Size = new System.Drawing.Size(168, 20);
            this.m_textboxFile.TabIndex = 4;
            this.m_textboxFile.Text = "c:\\pepdata.xml";
            this.m_textboxFile.Visible = false;
            // 
            // stsStrip
            // 
            this.stsStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stsLabel});
            this.stsStrip.Location = new System.Drawing.Point(0, 76);
            this.stsStrip.Name = "stsStrip";
            this.stsStrip.Size = new System.Drawing.Size(400, 22);
            this.stsStrip.TabIndex = 12;
            // 
            // stsLabel
            // 
            this.stsLabel.Name = "stsLabel";
            this.stsLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(110, 14);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(26, 13);
            this.lblFile.TabIndex = 16;
            this.lblFile.Text = "File:";
            this.lblFile.Visible = false;
            // 
            // btnUpload
            // 
            this.btnUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpload.Location = new System.Drawing.Point(313, 38);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(75, 23);
            this.btnUpload.TabIndex = 17;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // PEPUIForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 98);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.stsStrip);
            this.Controls.Add(this.m_textboxFile);
            this.Controls.Add(this.m_cbOutput);
            this.Controls.Add(this.btnWrite);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PEPUIForm";
            this.Text = "Product Enhancement Program (PEP)";
            this.Load += new System.EventHandler(this.PEPUIForm_Load);
            this.stsStrip.ResumeLayout(false);
            this.stsStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
