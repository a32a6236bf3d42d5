/*
 * Wizard page where the user enters time worked for each employee. A data set of employee states
 * and taxes is fetched on first use through a service command and shown in the grid. On
 * deactivation the page saves grid settings and sends the data set back with an update command. It
 * always issues the unlock command and then drops the cached set, so the next activation fetches
 * fresh data. Preview mode skips all data work.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Business.Shared;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;
using Sage.Windows.Forms.ELNETIA.Payroll.Employees;
using Sage.Windows.Forms.ELNETIA.SetupCentral;
using Sage.Windows.Forms.ELNETIA.Shared;
using Sage.Business.ELNETIA;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
	public class PayrollTimeWorkedPage : UIElementsBase
	{
		private System.Windows.Forms.Panel _mainPagePanel;
		private System.Windows.Forms.Label _instructions;
		private EmployeeTimeWorkedGrid _employeeTimeWorkedGrid;

		private WorkingSet _wSet = null;
		/// <summary>
		/// Gets its bucket name in the constructor, is passed to the grid in Initialize, and is
		/// saved on deactivation.
		/// </summary>
		private SettingsCoordinator _settings = new SettingsCoordinator();
		
		private TextService _textService = null;
		private DataSet _prData;
		private Sage.Windows.Forms.ELNETIA.Shared.ServiceProxy _serviceProxy = null;
		private AccountingConnectionInfo _timeWorkedDBConnection = null;
		/// <summary>
		/// The same key names the connection in both the fetch arguments and the update arguments.
		/// </summary>
		private const string TIMEWORKED_CONNECTION_NAME = "TimeWorkedConnection";
		private System.ComponentModel.Container components = null;

		public PayrollTimeWorkedPage(object workingSet)
			: base(workingSet)
		{
			_wSet = workingSet as WorkingSet;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The designer puts a text key into the label's Text, so InitializeComponent must run
			// before that key is swapped for the looked-up text.
			Description = TextService.GetText("//PRPages/PRTimeWorkedPage/PageDescription");
			_instructions.Text = TextService.GetText(_instructions.Text);
			_settings.BucketName = "BeginningBalances_PRTimeWorked";
		}

		#region IDisposable interface implementation
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Element Methods

		/// <summary>
		/// This method is called when the Element is activated.  Use this method to
		/// customize Element visibility before the LayoutEngine or UIElement are fired.
		/// </summary>
		/// <returns>True if the UIElement should be fired and displayed, False to skip</returns>
		public override bool OnElementActivate()
		{
			// The grid is first bound in OnOneTimePreActivate. On later activations the cached set
			// has been dropped, so reading PRData here fetches a new set and the grid is rebound
			// to its PREmployeeStates table.
			if (!((bool)_wSet.GetValue("PreviewMode")) && WasActivatedOnce && PRData != null)
			{
				_employeeTimeWorkedGrid.EmployeeStatesTable = PRData.Tables["PREmployeeStates"];
			}

			return base.OnElementActivate();
		}

		/// <summary>
		/// This method is called when the Element is deactivated.  Use this method to
		/// customize Element visibility
		/// </summary>
		/// <returns>True if the Element shouldn't be deactivated, False to allow deactivation</returns>
		public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			if (!((bool)_wSet.GetValue("PreviewMode")))
			{
				try
				{
					// Settings are saved before the update, so a failing update does not lose grid
					// layout.
					_settings.SaveSettings();

					if (PRData != null)
					{
						Hashtable commandArgs = new Hashtable();
						commandArgs.Add("PRData", PRData);
						commandArgs.Add(TIMEWORKED_CONNECTION_NAME, DBConnectionInfo);

						// The grid edits the PREmployeeStates table directly, so the whole data
						// set goes back in one command with the same connection used to fetch it.
						ServiceProxy.Execute("PR_Entity_Commands:PRUpdateEmployeeStatesAndTaxesForEnteringTimeWorked", commandArgs);
					}
				}
				finally
				{
					// Runs even if saving or updating throws, so the unlock always follows a
					// fetch. Setting _prData to null forces a refetch on the next access.
					ServiceProxy.Execute("PR_Entity_Commands:PRUnlockEmployeeStatesAndTaxesForEnteringTimeWorked");
					_prData = null;
				}
			}

			return base.OnElementDeactivate(eDirection);
		}

		/// <summary>
		/// This method is called when the Element is first activated.
		/// Use this method to perform any validations or single-time setup necessary
		/// </summary>
		/// <returns>True if activation was successful, False to prevent activation</returns>
		public override bool OnOneTimePreActivate()
		{
			if (!((bool)_wSet.GetValue("PreviewMode")) && PRData != null)
			{
				// Binds the grid once, handing it the states table and the settings coordinator
				// that holds its layout.
				_employeeTimeWorkedGrid.Initialize(PRData.Tables["PREmployeeStates"], _settings);
			}

			return base.OnOneTimePreActivate();
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._mainPagePanel = new System.Windows.Forms.Panel();
			this._instructions = new System.Windows.Forms.Label();
			this._employeeTimeWorkedGrid = new EmployeeTimeWorkedGrid();
			this._mainPagePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _mainPagePanel
			// 
			this._mainPagePanel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._mainPagePanel.Controls.Add(this._employeeTimeWorkedGrid);
			this._mainPagePanel.Controls.Add(this._instructions);
			this._mainPagePanel.Location = new System.Drawing.Point(0, 0);
			this._mainPagePanel.Name = "_mainPagePanel";
			this._mainPagePanel.Size = new System.Drawing.Size(488, 400);
			this._mainPagePanel.TabIndex = 0;
			// 
			// _instructions
			// 
			this._instructions.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._instructions.Location = new System.Drawing.Point(8, 8);
			this._instructions.Name = "_instructions";
			this._instructions.Size = new System.Drawing.Size(472, 64);
			this._instructions.TabIndex = 0;
			this._instructions.Text = "//PRPages/PRTimeWorkedPage/Instructions";
			// 
			// _employeeTimeWorkedGrid
			// 
			this._employeeTimeWorkedGrid.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._employeeTimeWorkedGrid.Location = new System.Drawing.Point(0, 72);
			this._employeeTimeWorkedGrid.Name = "_employeeTimeWorkedGrid";
			this._employeeTimeWorkedGrid.Size = new System.Drawing.Size(480, 304);
			this._employeeTimeWorkedGrid.TabIndex = 1;
			// 
			// PayrollTimeWorkedPage
			// 
			this.Controls.Add(this._mainPagePanel);
			this.Name = "PayrollTimeWorkedPage";
			this.Size = new System.Drawing.Size(500, 400);
			this._mainPagePanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Private Properties
		private TextService TextService
		{
			get
			{
				if (null == _textService)
				{
					_textService = _wSet.GetValue("TextService") as TextService;
				}
				return _textService;
			}
		}

		private ServiceProxy ServiceProxy
		{
			get
			{
				if (null == _serviceProxy)
				{					
					// The proxy is created once from the accounting connection and the title text,
					// then reused for every fetch, update and unlock.
					_serviceProxy = new ServiceProxy(Sage.Windows.Forms.ELNETIA.SetupCentral.SharedStaticHelpers.GetAccountingConnection(_wSet), TextService.GetText("//Title"));
				}
				return _serviceProxy;
			}
		}

		private DataSet PRData
		{
			get
			{
				// If the command returns nothing or no "PRData" entry, the field stays null.
				// Callers check for null, and the next access tries the command again.
				if (null == _prData)
				{
					Hashtable args = new Hashtable();
					args.Add(TIMEWORKED_CONNECTION_NAME, DBConnectionInfo);

					Hashtable returnMap = ServiceProxy.ExecuteAndReturn("PR_Entity_Commands:PRGetEmployeeStatesAndTaxesForEnteringTimeWorked", args, "PRData");

					if (returnMap != null && returnMap.Contains("PRData"))
					{
						_prData = (DataSet)returnMap["PRData"];
					}
				}
				return _prData;
			}
		}

		private AccountingConnectionInfo DBConnectionInfo
		{
			get
			{
				if (_timeWorkedDBConnection == null)
				{
					// Cached separately from the proxy's connection, although both come from the
					// same helper call on the working set.
					_timeWorkedDBConnection = SharedStaticHelpers.GetAccountingConnection(_wSet);
				}
				return _timeWorkedDBConnection;
			}
		}
		#endregion
	}
}
