/*
 * Builds a wizard page from the data types in the working set's archive metadata: a radio button
 * for each type when there are several, or a single label when there is one. On its first
 * activation the page creates these controls and turns on the criteria and preprocessing custom
 * elements for the current choice. After that, every radio-button change repeats that activation.
 * When the page is left, the chosen type and a formatted title are written to the working set's
 * journal. The _dataTypes list ties together control creation, selection lookup and deactivation.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Reflection;
using System.Resources;
using Sage.AOF;
using Sage.Business.ELNETIA;

namespace Sage.Windows.Forms.ELNETIA
{
	/// <summary>
	/// Wizard page that lets the user select the type of data to move.
	/// </summary>
	internal class SelectDataPageUIElement : UIElementsBase
	{
		private System.ComponentModel.Container components = null;
	    private ResourceManager _resourceManager;
        /// <summary>
        /// One DataType wrapper for each created control, in the order the controls were added.
        /// Because creation walks the metadata array backwards, index 0 holds the last type in the
        /// metadata.
        /// </summary>
        private ArrayList _dataTypes = new ArrayList();
		
		public SelectDataPageUIElement(object workingSet) : base(workingSet)
		{
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Supplies the fallback page description and the journal title format.
            _resourceManager = new ResourceManager("Sage.Windows.Forms.ELNETIA.StringTable", Assembly.GetExecutingAssembly());
            Sage.AOF.WorkingSet ws = workingSet as Sage.AOF.WorkingSet;
            SetDescription(ws);
		}

        /// <summary>
        /// Precondition: the working set must be a WorkingSet that holds "ArchiveMetaData". A null
        /// working set fails on GetValue. A non-empty metadata description always takes precedence
        /// over the resource subtitle.
        /// </summary>
        private void SetDescription(WorkingSet workingSet)
        {
            ArchiveMetaData archiveMetaData = (ArchiveMetaData) workingSet.GetValue("ArchiveMetaData");
            StringBuilder selectDataPageDescription = archiveMetaData.SelectDataPageDescription;

            if (selectDataPageDescription.Length > 0)
            {
                this.Description = selectDataPageDescription.ToString();
            }
            else
            {
                this.Description = _resourceManager.GetString("SELECT_DATA_SUBTITLE");
            }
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
			this.Name = "SelectDataPageUIElement";
		}
		#endregion

		/// <summary>
		/// This method is called when the element is activated
		/// </summary>
		/// <returns>bool</returns>
		public override bool OnOneTimePreActivate()
		{
            // With an empty TopLevelDataTypes array no control is created. ActivateCustomElements
            // then reaches GetSelection, which throws ApplicationException.
            ArchiveMetaData archiveMetaData = (ArchiveMetaData) WorkingSetReference().GetValue("ArchiveMetaData");
            string[] dataTypes = archiveMetaData.TopLevelDataTypes; 

            //reverse loop so the evaluation order is top-down.
            for (int i=dataTypes.Length-1; i >=0; i--)
            {
                // The length test sits inside the loop, but its result is the same for every pass,
                // so the page holds either all radio buttons or one label, never a mix.
                if (dataTypes.Length > 1)
                {
                    // With DockStyle.Top the control added last is placed highest, as the Welcome
                    // page's label order also shows. Walking backwards therefore puts dataTypes[0]
                    // at the top. For example, types {A, B, C} are added C, B, A, so A appears
                    // first and is preselected.
                    RadioButton button = AddRadioButton(dataTypes[i], i, this.Controls);
                    if (i == 0)
                    {
                        // Setting Checked raises OnCheckedChanged, which does nothing until
                        // WasActivatedOnce is set.
                        button.Checked = true;
                    }
                    _dataTypes.Add(new DataType(button));
                }
                else
                {
                    //if there is only one data type, just write the datatype instead of displaying a radio button
                    Label lbl = AddLabel(dataTypes[i], this.Controls);
                    _dataTypes.Add(new DataType(lbl));
                }
            }
			
			// display any special elements this data type is associated with.
			// can't do this in the Page Activate because it will not be called 
			// for a dynamically created element
			ActivateCustomElements();
			
            return true;
		}
		
	    public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
	    {
            // Format code handed to FormattingService.ModifyString for the type name inside the
            // title.
            const string PARAMETER_STRING_FORMAT = "P";

	        IJournal ijournal = (IJournal)this.WorkingSetReference().GetValue("IJournal");
            
            // Stops at the first label or checked button. If neither is found, ijournal.DataType
            // keeps whatever value it already had.
            for (int i=0; i < _dataTypes.Count; i++)
            {
                DataType dataType  = (DataType) _dataTypes[i];
               
                if (dataType.TxtLabel != null)
                {
                    ijournal.DataType = dataType.TxtLabel.Text;
                    break;
                }
                else if (dataType.Button != null && dataType.Button.Checked)
                {
                    // Reads Text, while GetSelection reads Name. AddRadioButton sets both to the
                    // type name, so the journal and the custom elements agree.
                    ijournal.DataType = dataType.Button.Text;
                   	break;
                }
            }
            
			// The resource string is a format whose {0} receives the modified data type name.
			ijournal.Title= string.Format(_resourceManager.GetString("JOURNAL_TITLE"), FormattingService.ModifyString(ijournal.DataType, PARAMETER_STRING_FORMAT));
           return base.OnElementDeactivate(eDirection);
	    }
        
        /// <summary>
        /// Each button is wired to OnCheckedChanged so that changing the choice re-runs element
        /// activation.
        /// </summary>
        private RadioButton AddRadioButton(string name, int tabIndex, Control.ControlCollection controls)
        {
            RadioButton button = new RadioButton();
            button.Dock = System.Windows.Forms.DockStyle.Top;
            button.Location = new System.Drawing.Point(0, 0);
            button.Name = name;
            button.Size = new System.Drawing.Size(150, 24);
			button.TabIndex = 0;
            button.Text = name;
            button.TabIndex = tabIndex;
			button.FlatStyle = FlatStyle.System;
			button.CheckedChanged+=new EventHandler(OnCheckedChanged);
            controls.Add(button);

            return button;
        }
		/// <summary>
		/// Labels get no event handler because a single type can never change.
		/// </summary>
		Label AddLabel(string name, Control.ControlCollection controls)
		{
			Label lbl = new Label();
			lbl.Dock = System.Windows.Forms.DockStyle.Top;
			lbl.Location = new System.Drawing.Point(0, 0);
			lbl.Name = name;
			lbl.Size = new System.Drawing.Size(150, 23);
			lbl.TabIndex = 0;
			lbl.Text = name;
			controls.Add(lbl);

			return lbl;
		}
		
		
		/// <summary>
		/// Criteria elements are handled before preprocessing elements. Each call first deactivates
		/// every element of its kind, so the result depends only on the current selection.
		/// </summary>
		private void ActivateCustomElements()
		{
			string selection = GetSelection();
			ActivateElements("CriteriaElements", selection);
			ActivateElements("PreprocessingElements", selection);
			return;
		}
		
		///<summary>
		/// Returns the name of the checked button
		///</summary>
		///<returns>the checked button name or null if no button is checked</returns>	
		private string GetSelection()
		{
			// Every entry is scanned, so if several buttons were checked the last one in
			// _dataTypes would win. A label entry returns its text.
			string selection = null;
            for (int i=0; i < _dataTypes.Count; i++)
            {
                DataType dataType  = (DataType) _dataTypes[i];
               
                if (dataType.Button != null)
                {
					if(dataType.Button.Checked)
					{
					
						selection = dataType.Button.Name;
					}
                }
                else
                {
                    selection = dataType.TxtLabel.Text;
                }
            }

			if (selection == null)
			{
				throw new ApplicationException("No data type was selected.");
			}
			return selection;
		}

		private void ActivateElements(string elementType, string dataType)
	    {
			// The list under elementType must hold CustomWizardElement items, or the foreach cast
			// throws InvalidCastException.
			ArrayList elements = (ArrayList) WorkingSetReference().GetValue(elementType);

			foreach (CustomWizardElement element in elements)
			{
				element.DeactivateElement();
			}

			ArchiveMetaData archiveMetaData = (ArchiveMetaData) WorkingSetReference().GetValue("ArchiveMetaData");
			
			string[] elementIDs;

	        // Any value other than the two names throws, but only after the deactivation loop
	        // above has already run.
	        if (elementType == "CriteriaElements")
	        {
                elementIDs = archiveMetaData.CriteriaElementIDs(dataType);
	        }
	        else if (elementType == "PreprocessingElements")
	        {
                elementIDs = archiveMetaData.PreprocessingElementIDs(dataType);
			}
	        else
	        {
                throw new ArgumentException("elementType argument is invalid, valid values are 'CriteriaElements' or 'PreprocessingElements'");
	        }

            // A null ID list leaves every element of this kind deactivated. IDs that match no
            // element are skipped, and only the first element with a given ID is activated.
            if (elementIDs != null)
            {
                foreach (string elementId in elementIDs)
                {
                    foreach (CustomWizardElement element in elements)
                    {
                        if (element.ID == elementId)
                        {
                            element.ActivateElement();
                            break;
                        }
                    }
                }
            }
        }

		/// <summary>
		/// The event fires for both the button losing and the button gaining the check, so one
		/// switch can trigger activation more than once. Because each run starts from a full
		/// deactivation, the final state matches the checked button.
		/// </summary>
		private void OnCheckedChanged(object sender, EventArgs e)
		{
			//make sure the elements are only activated once
			//but after the user has made a selection
			if (WasActivatedOnce)
			{
				ActivateCustomElements();
			}
		}
	}

    /// <summary>
    /// Wraps a page control so callers can test its kind. Button is non-null only for a RadioButton
    /// and TxtLabel only for a Label, so each control created here sets exactly one of them.
    /// </summary>
    internal class DataType
    {
        private Control _control;

        public DataType(Control control)
        {
            _control = control;
        }

        public RadioButton Button
        {
            get 
            {
                return _control as RadioButton;
            }
        }

        public Label TxtLabel
        {
            get
            {
                return _control as Label;
            }
        }
    }
}
