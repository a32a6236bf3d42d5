/*
 * Shows the results the ConfigurationCheckElement stored in the working set. On the one-time
 * pre-activation, it adds one ConfigurationCheckWarning control per recorded title to the warnings
 * panel, keeping the recorded order. On each successful activation, it copies the stored heading
 * and instruction texts into the two labels. If a key is missing, the designer text is left
 * unchanged.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using Sage.Windows.Forms.Controls;
using Sage.Windows.Forms.ELNETIA.Shared;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
    public class ConfigurationCheckPage : UIElementsBase
	{
        private Sage.Windows.Forms.Controls.PanelExtender _panelExtender;
        private SetupCentralResources _resources = new SetupCentralResources();
        private System.Windows.Forms.Panel _mainPanel;
        private System.Windows.Forms.Label _warningInstructions;
        private System.Windows.Forms.Panel _warningsPanel;
        private System.Windows.Forms.Label _warningLabel;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="oWorkingSet">Working Set</param>
        public ConfigurationCheckPage(object oWorkingSet) : base(oWorkingSet)
        {
			// This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // The page description shown by the wizard frame comes from the same resource set the
            // check element uses.
            Description = _resources.GetText("//ConfigurationCheck/Description");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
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
            this._mainPanel = new System.Windows.Forms.Panel();
            this._warningsPanel = new System.Windows.Forms.Panel();
            this._warningInstructions = new System.Windows.Forms.Label();
            this._warningLabel = new System.Windows.Forms.Label();
            this._panelExtender = new Sage.Windows.Forms.Controls.PanelExtender( this.components );
            this._mainPanel.SuspendLayout();
            this.SuspendLayout(); 
            // 
            // _mainPanel
            // 
            this._mainPanel.Controls.Add(this._warningsPanel);
            this._mainPanel.Controls.Add(this._warningInstructions);
            this._mainPanel.Controls.Add(this._warningLabel);
            this._mainPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this._mainPanel.Location = new System.Drawing.Point(0, 0);
            this._panelExtender.SetMaxWidth( this._mainPanel, 550 );
            this._mainPanel.Name = "_mainPanel";
            this._mainPanel.Size = new System.Drawing.Size(544, 392);
            this._mainPanel.TabIndex = 0;
            // 
            // _warningsPanel
            // 
            this._warningsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._warningsPanel.Location = new System.Drawing.Point(0, 72);
            this._panelExtender.SetMaxWidth( this._warningsPanel, -1 );
            this._warningsPanel.Name = "_warningsPanel";
            this._warningsPanel.Size = new System.Drawing.Size(544, 320);
            this._warningsPanel.TabIndex = 1;
            // 
            // _warningInstructions
            // 
            this._warningInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this._warningInstructions.Location = new System.Drawing.Point(0, 23);
            this._warningInstructions.Name = "_warningInstructions";
            this._warningInstructions.Size = new System.Drawing.Size(544, 49);
            this._warningInstructions.TabIndex = 0;
            this._warningInstructions.Text = "Instructions";
            // 
            // _warningLabel
            // 
            this._warningLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._warningLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this._warningLabel.Location = new System.Drawing.Point(0, 0);
            this._warningLabel.Name = "_warningLabel";
            this._warningLabel.Size = new System.Drawing.Size(544, 23);
            this._warningLabel.TabIndex = 2;
            this._warningLabel.Text = "Warning";
            // 
            // ConfigurationCheckPage
            // 
            this.Controls.Add(this._mainPanel);
            this.Name = "ConfigurationCheckPage";
            this.Size = new System.Drawing.Size(544, 392);
            this._mainPanel.ResumeLayout(false);
            this.ResumeLayout(false); 
        }
        #endregion 

        public override bool OnElementActivate()
        {
            // Calls the base first and updates the labels only when the base reports that the
            // activation succeeded.
            bool activated = base.OnElementActivate();

            if (activated == true)
            {
                Sage.AOF.WorkingSet ws = WorkingSetReference();

                if (ws.Contains("ConfigurationCheckWarningErrorText"))
                {
                    _warningLabel.Text = ws.GetValue("ConfigurationCheckWarningErrorText").ToString();
                }

                if (ws.Contains("ConfigurationCheckInstructions"))
                {
                    _warningInstructions.Text = ws.GetValue("ConfigurationCheckInstructions").ToString();
                }
            }
            
            return activated;
        }

        /// <summary>
        /// Runs once, so the warning controls are built a single time rather than added again on
        /// every visit to the page.
        /// </summary>
        public override bool OnOneTimePreActivate()
        {
            Sage.AOF.WorkingSet ws = WorkingSetReference();

            StringCollection orderedErrorsAndWarnings = null;
            if (ws.Contains("ConfigurationCheckSortedWarningKeys"))
            {
                orderedErrorsAndWarnings = (StringCollection)ws.GetValue("ConfigurationCheckSortedWarningKeys");   
            }
            
            Hashtable errorsAndWarnings = null;
            if (ws.Contains("ConfigurationCheckWarnings"))
            {
                errorsAndWarnings = (Hashtable)ws.GetValue("ConfigurationCheckWarnings");
            }

            // Nothing is built unless both the ordered titles and the description table are
            // present.
            if (orderedErrorsAndWarnings != null && errorsAndWarnings != null)
            {
                // Iterates backwards because, with Dock set to Top, the most recently added
                // control is placed topmost. Adding the last title first therefore leaves the
                // first recorded title at the top.
                for (int i = orderedErrorsAndWarnings.Count - 1; i >= 0; i--)
                {
                    string errorTitle = orderedErrorsAndWarnings[i];
                    // A title with no description entry gets no control.
                    string errorDescription = errorsAndWarnings[errorTitle] != null ? errorsAndWarnings[errorTitle].ToString() : null;

                    if (errorDescription != null)
                    {
                        ConfigurationCheckWarning warning = new ConfigurationCheckWarning(errorTitle, errorDescription);
                        _warningsPanel.Controls.Add(warning);
                        warning.Dock = System.Windows.Forms.DockStyle.Top;
                        warning.Show();
                    }
                }
            }
            return base.OnOneTimePreActivate();
        }
	}
}
