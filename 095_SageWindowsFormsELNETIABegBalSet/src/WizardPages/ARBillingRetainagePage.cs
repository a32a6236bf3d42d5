/*
 * Wizard page for billing retainage in accounts receivable beginning balances, built around one
 * CommonPagePlugin. The plugin provides a main task button, two verification buttons and tip
 * controls. On one-time pre-activation the page pulls from the working set's text service its
 * button and group text, hover tips, help pages, page text, a provider file name, two task IDs and
 * one task XML. Three handlers answer the plugin's button events, and each only returns stored
 * values through out parameters. The main and second verification buttons get the provider file
 * and a task ID, and the first verification button, a report task, gets task XML.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Sage.Business.ELNETIA.SetupCentral;
using Sage.AOF;
using Sage.Windows.Forms.ELNETIA.SetupCentral;
using Sage.Business.ELNETIA;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
	public class ARBillingRetainagePage : UIElementsBase
	{
		private System.ComponentModel.Container components = null;

		#region Form Variables
		private Sage.Windows.Forms.ELNETIA.SetupCentral.CommonPagePlugin pagePlugin;
		#endregion

		#region Member Fields
		/// <summary>
		/// These strings are set only in InitializeControlText and stay null if the text service is
		/// missing or pre-activation has not run, so the handlers would then return nulls.
		/// </summary>
		private Sage.AOF.WorkingSet _wSet;
		private String _sProviderFile;
		private String _sBillRetainageTaskID;
		private String _sBillRetainagePrepXml;
		private String _sAdjustReceivablesTaskID;
		#endregion

		#region Class Construction and Destruction
		// Hide the default constructor.
		private ARBillingRetainagePage()
		{
			InitializeComponent();
		}

		public ARBillingRetainagePage(object workingSet) : base(workingSet)
		{
			_wSet = WorkingSetReference();
			InitializeComponent();
		}
		#endregion

		#region base class overrides
		/// <include file='CREAPIDoc.xml' path='doc/class[@name="ARBillingRetainagePage"]/method[@name="OnElementActivate"]/*' />
		public override bool OnElementActivate()
		{
			return base.OnElementActivate();						
		}

		/// <include file='CREAPIDoc.xml' path='doc/class[@name="ARBillingRetainagePage"]/method[@name="OnElementDeactivate"]/*' />
		public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			return base.OnElementDeactivate(eDirection);
		}

		/// <include file='CREAPIDoc.xml' path='doc/class[@name="ARBillingRetainagePage"]/method[@name="OnOneTimePreActivate"]/*' />
		public override bool OnOneTimePreActivate()
		{
			// This fills the fields the button handlers return, so it has to run before any plugin
			// button is used.
			InitializeControlText();
			return base.OnOneTimePreActivate();
		}

		/// <include file='CREAPIDoc.xml' path='doc/class[@name="ARBillingRetainagePage"]/method[@name="OnOneTimeInitialization"]/*' />
		public override bool OnOneTimeInitialization()
		{
			return base.OnOneTimeInitialization();
		}

		#endregion

		#region Resource Cleanup

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <remarks> Dispose is called automatically by the AOF when the current wizard
		/// terminates, as opposed to the destructor, which is not deterministic and may cause
		/// a resource deadlock because the destructor is called on a finalization thread.</remarks>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The plugin is not added to components, which stays null here, so it is disposed
				// explicitly.
				pagePlugin.Dispose();
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code

		private void InitializeControlText()
		{

			TextService tx = ((WorkingSetV1)_wSet).GetValue("TextService") as Sage.Business.ELNETIA.TextService;
			if (tx != null)
			{
				pagePlugin.MainTaskButtonText
					= tx.GetText("//ARPages//BillingRetainagePage//BRButtonText");
				pagePlugin.VerificationGroupTitle
					= tx.GetText("//ARPages//BillingRetainagePage//Verification//GroupBoxTitle");

				pagePlugin.VerificationLabel1AsRtf
					= tx.GetText("//ARPages//BillingRetainagePage//Verification//BRPText");
				pagePlugin.VerficationButton1Text
					= tx.GetText("//ARPages//BillingRetainagePage//Verification//BRPButtonText");
				// Only the hover texts pass through ReplaceCustomTokens; the other strings are
				// used as returned.
				pagePlugin.TipControl1.SetHoverTipText(GlobalUtilities.ReplaceCustomTokens(
					tx.GetText("//ARPages//BillingRetainagePage//Verification//BRPHoverText")));

				pagePlugin.VerificationLabel2AsRtf
					= tx.GetText("//ARPages//BillingRetainagePage//Verification//ARText");
				pagePlugin.VerficationButton2Text
					= tx.GetText("//ARPages//BillingRetainagePage//Verification//ARButtonText");
				pagePlugin.TipControl2.SetHoverTipText(GlobalUtilities.ReplaceCustomTokens(
					tx.GetText("//ARPages//BillingRetainagePage//Verification//ARHoverText")));
				Description
					= tx.GetText("//ARPages//BillingRetainagePage//PageDescription");

				_sProviderFile = tx.GetText("//ARPages//BillingRetainagePage//ProviderFile");
				_sBillRetainageTaskID = tx.GetText("//ARPages//BillingRetainagePage//BRTaskID");
				// Unlike the task IDs, this value is looked up through the working set, using a
				// key that comes from the text service.
				_sBillRetainagePrepXml
					= SharedStaticHelpers.GetTaskXML(_wSet, tx.GetText("//ARPages//BillingRetainagePage//Verification//BRPTaskXmlKey"));
				_sAdjustReceivablesTaskID = tx.GetText("//ARPages//BillingRetainagePage//Verification//ARTaskID");


				// All three tip controls share this help file path; each one gets its own page
				// inside it.
				String sPath = Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "BegBalInfo.chm");
				pagePlugin.MainTipControl.TipWindowFilePath = sPath;
				pagePlugin.MainTipControl.TipWindowHelpPage
					= SharedStaticHelpers.GetPageUrlWithoutPath(_wSet, tx.GetText("//ARPages//BillingRetainagePage//PageSteps"));

				pagePlugin.TipControl1.TipWindowFilePath = sPath;
				pagePlugin.TipControl1.TipWindowHelpPage
					= SharedStaticHelpers.GetPageUrlWithoutPath(_wSet, tx.GetText("//ARPages//BillingRetainagePage//Verification//BRPInfoPopup"));

				pagePlugin.TipControl2.TipWindowFilePath = sPath;
				pagePlugin.TipControl2.TipWindowHelpPage
					= SharedStaticHelpers.GetPageUrlWithoutPath(_wSet, tx.GetText("//ARPages//BillingRetainagePage//Verification//ARInfoPopup"));

				// The page body comes from the same help file, located through GetPathFromChm.
				pagePlugin.ScreenTextControl.SetHtmlFileSource(
					SharedStaticHelpers.GetPathFromChm(_wSet, "BegBalInfo.chm", tx.GetText("//ARPages//BillingRetainagePage//PageText")));
			}			
		}

		private void InitializeComponent()
		{
			this.pagePlugin = new Sage.Windows.Forms.ELNETIA.SetupCentral.CommonPagePlugin();
			this.SuspendLayout();
			// 
			// pagePlugin
			// 
			this.pagePlugin.Dock = System.Windows.Forms.DockStyle.Top;
			this.pagePlugin.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pagePlugin.Location = new System.Drawing.Point(0, 0);
			this.pagePlugin.MainTaskButtonText = "";
			this.pagePlugin.Name = "pagePlugin";
			this.pagePlugin.ShowEntryTip1 = true;
			this.pagePlugin.ShowEntryTip2 = true;
			this.pagePlugin.ShowMainEntryTip = true;
			this.pagePlugin.ShowVerificationGroup = true;
			this.pagePlugin.ShowVerifyButton1 = true;
			this.pagePlugin.ShowVerifyButton2 = true;
			this.pagePlugin.Size = new System.Drawing.Size(504, 232);
			this.pagePlugin.TabIndex = 0;
			this.pagePlugin.VerficationButton1Text = "";
			this.pagePlugin.VerficationButton2Text = "";
			this.pagePlugin.VerificationGroupTitle = "";
			this.pagePlugin.VerificationLabel1 = "";
			this.pagePlugin.VerificationLabel1AsRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r\n" +
				"{\\*\\generator Riched20 5.40.11.2212;}\\viewkind4\\uc1\\pard\\fs17\\par\r\n}\r\n\0";
			this.pagePlugin.VerificationLabel2 = "";
			this.pagePlugin.VerificationLabel2AsRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r\n" +
				"{\\*\\generator Riched20 5.40.11.2212;}\\viewkind4\\uc1\\pard\\fs17\\par\r\n}\r\n\0";
			this.pagePlugin.MainTaskButtonClicked += new Sage.Windows.Forms.ELNETIA.SetupCentral.TaskInvokerEventHandler(this.OnBillRetainage);
			this.pagePlugin.VerificationTaskButton2Clicked += new Sage.Windows.Forms.ELNETIA.SetupCentral.TaskInvokerEventHandler(this.OnAdjustReceivables);
			this.pagePlugin.VerificationButton1AsReportTask += new Sage.Windows.Forms.ELNETIA.SetupCentral.ReportTaskInvokerEventHandler(this.OnBillRetainagePreparation);
			// 
			// ARBillingRetainagePage
			// 
			this.Controls.Add(this.pagePlugin);
			this.Name = "ARBillingRetainagePage";
			this.Size = new System.Drawing.Size(504, 232);
			this.ResumeLayout(false);
		}
		#endregion
		#region Local Processors
		/// <summary>
		/// Answers the main task button; it shares the provider file with OnAdjustReceivables but
		/// returns the bill-retainage task ID.
		/// </summary>
		private void OnBillRetainage(out WorkingSet wSet, out string sProviderFile, out string sTaskID)
		{
			wSet = _wSet;
			sProviderFile = _sProviderFile;
			sTaskID = _sBillRetainageTaskID;
		}

		/// <summary>
		/// The report-style first verification button gets task XML instead of a provider file and
		/// task ID.
		/// </summary>
		private void OnBillRetainagePreparation(out WorkingSet wSet, out string sTaskXml)
		{
			wSet = _wSet;
			sTaskXml = _sBillRetainagePrepXml;
		}

		/// <summary>
		/// Answers the second verification button with the adjust-receivables task ID.
		/// </summary>
		private void OnAdjustReceivables(out WorkingSet wSet, out string sProviderFile, out string sTaskID)
		{
			wSet = _wSet;
			sProviderFile = _sProviderFile;
			sTaskID = _sAdjustReceivablesTaskID;
		}
		#endregion
	}
}
