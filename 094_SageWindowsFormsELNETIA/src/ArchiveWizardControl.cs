/*
 * Hosts a multi-step archive ("move data") wizard in a user control, built on a
 * WizardConfigurationComponent that hosts seven fixed steps. Initialize must be called after
 * construction: it reads archive XML into ArchiveMetaData, inserts custom warning, criteria and
 * preprocessing steps between the fixed ones, and hands a shared WorkingSet to every step. It then
 * subscribes to events from the step objects. Those events enable or disable the frame's Back,
 * Next and Cancel buttons, and the disabled states are recorded in flags so they survive the
 * component's own status refreshes. Each change also picks a default button, which is surfaced
 * through AcceptButton and DefaultButtonChanged.
 */
using System;
using System.Xml;
using System.Collections;
using Sage.Data.AOF;
using Sage.AOF;
using Sage.UI.Help;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.Diagnostics;
using Sage.Business.ELNETIA;

namespace Sage.Windows.Forms.ELNETIA
{
    /// <summary>
    /// The host form is expected to read CancelButton and AcceptButton from this control and listen
    /// to DefaultButtonChanged, since the control is not a Form itself.
    /// </summary>
    public sealed class ArchiveWizardControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Owns the wizard's ordered element list; custom steps are inserted into its
		/// ElementPropertyCollection, so positions in that list drive the help lookup.
		/// </summary>
		private WizardConfigurationComponent archiveWizardConfig;
        private WizardElementProperties WelcomePageUIElement;
        private WizardElementProperties SelectDataPageUIElement;
		private Sage.Windows.Forms.CommonLayoutControls.FrameLayoutControl archiveWizardFrameLayout;
        private WizardElementProperties ReviewPageUIElement;
		private System.ComponentModel.IContainer components;
        private WizardElementProperties JournalPageUIElement;
        private WizardElementProperties MovePageUIElement;
        /// <summary>
        /// These three flags record which frame buttons a step disabled; UpdateFrameControlsStatus
        /// reapplies them, and Next or Back clears them all.
        /// </summary>
        private bool _disableBack;
        private bool _disableNext;
        private bool _disableCancel;
        private WizardElementProperties FinishPageUIElement;
        private System.Resources.ResourceManager _resourceManager;
        private WizardElementProperties JournalPageNonUIElement;
        /// <summary>
        /// Holds the current default button, or null until first read, when the getter falls back
        /// to the Next button.
        /// </summary>
        private System.Windows.Forms.Button _acceptButton;
        /// <summary>
        /// Each of these three lists holds CustomWizardElement wrappers in insertion order, pairing
        /// a metadata ID with its inserted step so steps can be found by ID later.
        /// </summary>
        private System.Collections.ArrayList _warningElements = new System.Collections.ArrayList();
        private System.Collections.ArrayList _criteriaElements = new System.Collections.ArrayList();
        private System.Collections.ArrayList _preprocessingElements = new System.Collections.ArrayList();
        /// <summary>
        /// Parallel to ElementPropertyCollection: entry N is the help page for the step at position
        /// N, so every insertion there must add exactly one topic here in the same order.
        /// </summary>
        private System.Collections.ArrayList _HelpTopics = new System.Collections.ArrayList();
        private Sage.UI.Help.HelpProvider _helpProvider = new Sage.UI.Help.HelpProvider();

		/// <summary>
		/// Construction only builds the layout; the wizard has no working set and no custom steps
		/// until Initialize runs.
		/// </summary>
		public ArchiveWizardControl()
		{
            // Failures are written to the error trace and rethrown unchanged, so callers still see
            // the original exception.
            try
            {
                InitializeComponent();
                _resourceManager = new System.Resources.ResourceManager("Sage.Windows.Forms.ELNETIA.StringTable", System.Reflection.Assembly.GetExecutingAssembly());
                // Registers FormattingService as the component's custom token replacer.
                archiveWizardConfig.SetCustomTokenReplacer(new Sage.Business.ELNETIA.FormattingService());
                archiveWizardConfig.FrameControls.HelpButtonContainer.Visible = true;
                archiveWizardConfig.FrameControls.SetButtonFlatStyle(System.Windows.Forms.FlatStyle.System);
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.ErrorTrace.WriteLine(this, ex.Message);

                throw;
            }
		}

        /// <summary>
        /// Passing null for clientDataHashTable simply leaves that key out of the working set.
        /// </summary>
        public void Initialize(XmlDocument document , Hashtable clientDataHashTable)
        {
            try
            {
                //Create Archive meta data
                ArchiveMetaData metaData = new ArchiveMetaData(document);
                //Create Move service workingset
                WorkingSet workingSet = new WorkingSet();
                //Add Archive meta data to the working set to pass to other wizard objects that need to use it
                workingSet.AddValue("ArchiveMetaData", metaData);
                //Create Journal object
                IJournal journal = new Journal();
                //Add Journal object to the working set to pass to other wizard objects
                workingSet.AddValue("IJournal", journal);
                // Must run before the lists are stored and before RegisterForPageEvents, because
                // it fills the three element lists and the help topics.
                AddCustomWizardElements(metaData);
                // The lists are stored by reference, so the working set and this control see the
                // same objects.
                workingSet.AddValue("WarningElements", _warningElements);
                workingSet.AddValue("CriteriaElements", _criteriaElements);
                workingSet.AddValue("PreprocessingElements", _preprocessingElements);

                if (clientDataHashTable != null)
                {
                    workingSet.AddValue("ClientDataHashTable", clientDataHashTable);
                }

                //If there is only one data type in the archive wizard document then 
                //set the journal title and deactivate the select data step for all better user experience
                if (metaData.OnlyOneDataType())
                {
                    // With a single data type there is nothing to choose, so Select Data becomes
                    // passive. The criteria and preprocessing steps tied to that type, which
                    // CreateWizardElement inserted as passive, are switched on directly.
                    this.SelectDataPageUIElement.ActiveElement = GlobalEnums.ActiveElementEnum.Passive;
                    string dataType = metaData.SingleDataType;
                    //Update the criteria elements correct select data parent and child step views
                    string[] criteriaElementIDs = metaData.CriteriaElementIDs(dataType);
                    ActivateElements(criteriaElementIDs, _criteriaElements);
                    //Update the preprocessing elements correct select data parent and child step views
                    string[] preprocessingElementIDs = metaData.PreprocessingElementIDs(dataType);
                    ActivateElements(preprocessingElementIDs, _preprocessingElements);
                    journal.DataType = dataType;
                    // The title comes from the JOURNAL_TITLE format string, with the data type
                    // passed through FormattingService.ModifyString with "P" as its {0} argument.
                    journal.Title = String.Format(_resourceManager.GetString("JOURNAL_TITLE"), FormattingService.ModifyString(journal.DataType, "P"));
                }

                // Exactly one of the two journal steps stays active: the visible page when there
                // are entries, otherwise the silent one.
                if (metaData.DisplayJournalPage())
                {
                    //Display the Journal page if there are any entries in it otherwise run the journal step silently (without a UI step) to
                    //perhaps do work that the wizard needs to
                    this.JournalPageNonUIElement.ActiveElement = GlobalEnums.ActiveElementEnum.Passive;
                }
                else
                {
                    // Setting ActiveElement here, before InitializeElements, lets the component
                    // take these states into account when it builds the elements.
                    this.JournalPageUIElement.ActiveElement = GlobalEnums.ActiveElementEnum.Passive;
                }


                //Only Initialize the wizard for non-design time, must do check for application or designer process because this is the BaseControl class
                //and is also used by other designer consumer classes such as dialogs for example
                if (System.Reflection.Assembly.GetEntryAssembly() != null || System.Diagnostics.Process.GetCurrentProcess().ProcessName != "devenv")
                {
                    //Add Move service object to working set to pass to other wizard objects
                    archiveWizardConfig.WorkingSetAsObjectReference = workingSet;
                    // Skipped only when there is no entry assembly and the process is the Visual
                    // Studio designer. In that case the working set is never attached and the
                    // reference stays null.
                    archiveWizardConfig.InitializeElements();
                }
                // Subscribes to the step objects and to every custom step collected in
                // AddCustomWizardElements.
                RegisterForPageEvents();
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.ErrorTrace.WriteLine(this, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Sets the connection to the current database
        /// </summary>
        public IConnectionInfo CurrentConnection
        {
            // Works only after Initialize has attached the working set. Before that, the reference
            // is the null set in InitializeComponent.
            set
            {
                if (archiveWizardConfig != null)
                {
                    Sage.AOF.WorkingSet workingSet = (Sage.AOF.WorkingSet)this.archiveWizardConfig.WorkingSetAsObjectReference;
                    // Any earlier connection is removed first so the key always holds the latest
                    // value.
                    if (workingSet.Contains("CurrentConnection"))
                    {
                        workingSet.RemoveValue("CurrentConnection");
                    }
                    workingSet.AddValue("CurrentConnection", value);
                }
            }
        }
        
        /// <summary>
        /// Indicates that data is currently being moved
        /// </summary>
        public bool MovingData()
        {
            // Asks the live Move step object for its state.
            MovePageUIElement ui = ((MovePageUIElement)this.MovePageUIElement.ElementObject());
            return ui.MovingData();
        }

        /// <summary>
        /// Gets the <see cref="Cancel"/> button.
        /// </summary>
        /// <returns>The <see cref="Cancel"/> button.
        /// </returns>
        public System.Windows.Forms.Button CancelButton
        {
            // Always the frame's Cancel button; there is no setter to replace it.
            get { return this.archiveWizardConfig.FrameControls.CancelButton; }
        }

        /// <summary>
        /// Gets or sets the <see cref="Accept"/> button.
        /// </summary>
        /// <returns>The <see cref="Accept"/> button.
        /// </returns>
        public System.Windows.Forms.Button AcceptButton
        {
            // Reading never raises DefaultButtonChanged; only the setter does.
            get
            {
                if (_acceptButton == null)
                {
                    _acceptButton = this.archiveWizardConfig.FrameControls.NextButton;
                }
                return _acceptButton;
            }
            // SetDefaultButton calls this on every button-state change, so the event fires even
            // when the same button is assigned again.
            set 
            { 
                _acceptButton = value;
                if (DefaultButtonChanged != null)
                {
                    DefaultButtonChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes archiveWizardConfig, which was created with that
            // container.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArchiveWizardControl));
            this.archiveWizardConfig = new Sage.Windows.Forms.Controls.WizardComponent.WizardConfigurationComponent(this.components);
            this.WelcomePageUIElement = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this.SelectDataPageUIElement = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this.JournalPageUIElement = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this.JournalPageNonUIElement = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this.ReviewPageUIElement = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this.MovePageUIElement = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this.FinishPageUIElement = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this.archiveWizardFrameLayout = new Sage.Windows.Forms.CommonLayoutControls.FrameLayoutControl();
            ((System.ComponentModel.ISupportInitialize)(this.archiveWizardConfig)).BeginInit();
            this.SuspendLayout();
            // 
            // archiveWizardConfig
            // 
            this.archiveWizardConfig.AlwaysShowFirstPage = true;
            this.archiveWizardConfig.ApplicationTitle = "";
            this.archiveWizardConfig.CurrentElementIndex = 0;
            this.archiveWizardConfig.DelayInitialization = true;
            this.archiveWizardConfig.ElementPropertyCollection.AddRange(new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties[] {
                                                                            this.WelcomePageUIElement,
                                                                            this.SelectDataPageUIElement,
                                                                            this.JournalPageUIElement,
                                                                            this.JournalPageNonUIElement,
                                                                            this.ReviewPageUIElement,
                                                                            this.MovePageUIElement,
                                                                            this.FinishPageUIElement});
            this.archiveWizardConfig.ImageforLayoutImage = ((System.Drawing.Image)(resources.GetObject("archiveWizardConfig.ImageforLayoutImage")));
            this.archiveWizardConfig.PreviewMode = false;
            this.archiveWizardConfig.WizardCompleted = false;
            this.archiveWizardConfig.WizardHost = this.archiveWizardFrameLayout;
            this.archiveWizardConfig.WorkingSetAsObjectReference = null;
            this.archiveWizardConfig.FinishClicked += new Sage.Windows.Forms.Controls.WizardComponent.FrameControlsCancelEventHandler(this.OnFinishClicked);
            this.archiveWizardConfig.CancelClicked += new Sage.Windows.Forms.Controls.WizardComponent.FrameControlsCancelEventHandler(this.OnCancelClicked);
            this.archiveWizardConfig.HelpClicked += new Sage.Windows.Forms.Controls.WizardComponent.FrameControlsEventHandler(this.OnHelpClicked);
            this.archiveWizardConfig.BackClicked += new Sage.Windows.Forms.Controls.WizardComponent.FrameControlsCancelEventHandler(this.OnBackClicked);
            this.archiveWizardConfig.UpdateFrameControlsStatus += new Sage.Windows.Forms.Controls.WizardComponent.FrameControlsUpdateEventHandler(this.archiveWizardConfig_UpdateFrameControlsStatus);
            this.archiveWizardConfig.NextClicked += new Sage.Windows.Forms.Controls.WizardComponent.FrameControlsCancelEventHandler(this.OnNextClicked);
            // 
            // WelcomePageUIElement
            // 
            this.WelcomePageUIElement.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.Active;
            this.WelcomePageUIElement.AssemblyName = "Sage.Windows.Forms.ELNETIA.ArchiveWizard.dll";
            this.WelcomePageUIElement.CodeBase = "tsPath://Shared/";
            this.WelcomePageUIElement.ElementDescription = "";
            this.WelcomePageUIElement.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.WelcomePageUIElement";
            this.WelcomePageUIElement.ElementTitle = "Welcome";
            this.WelcomePageUIElement.LinkText = "Welcome";
            this.WelcomePageUIElement.ParentLinkText = "Welcome";
            this.WelcomePageUIElement.SubLevelElement = false;
            // 
            // SelectDataPageUIElement
            // 
            this.SelectDataPageUIElement.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.Active;
            this.SelectDataPageUIElement.AssemblyName = "Sage.Windows.Forms.ELNETIA.ArchiveWizard.dll";
            this.SelectDataPageUIElement.CodeBase = "tsPath://Shared/";
            this.SelectDataPageUIElement.ElementDescription = "";
            this.SelectDataPageUIElement.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.SelectDataPageUIElement";
            this.SelectDataPageUIElement.ElementTitle = "Select Data";
            this.SelectDataPageUIElement.LinkText = "Select Data";
            this.SelectDataPageUIElement.ParentLinkText = "Select Data";
            this.SelectDataPageUIElement.SubLevelElement = false;
            // 
            // JournalPageUIElement
            // 
            this.JournalPageUIElement.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.Active;
            this.JournalPageUIElement.AssemblyName = "Sage.Windows.Forms.ELNETIA.ArchiveWizard.dll";
            this.JournalPageUIElement.CodeBase = "tsPath://Shared/";
            this.JournalPageUIElement.ElementDescription = "";
            this.JournalPageUIElement.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.JournalPageUIElement";
            this.JournalPageUIElement.ElementTitle = "Log";
            this.JournalPageUIElement.LinkText = "Log";
            this.JournalPageUIElement.ParentLinkText = "Log";
            this.JournalPageUIElement.SubLevelElement = false;
            // 
            // JournalPageNonUIElement
            // 
            this.JournalPageNonUIElement.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.Active;
            this.JournalPageNonUIElement.AssemblyName = "Sage.Windows.Forms.ELNETIA.ArchiveWizard.dll";
            this.JournalPageNonUIElement.CodeBase = "tsPath://Shared/";
            this.JournalPageNonUIElement.ElementDescription = "";
            this.JournalPageNonUIElement.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.JournalPageNonUIElement";
            this.JournalPageNonUIElement.ElementTitle = "";
            this.JournalPageNonUIElement.LinkText = "";
            this.JournalPageNonUIElement.ParentLinkText = "";
            this.JournalPageNonUIElement.SubLevelElement = false;
            // 
            // ReviewPageUIElement
            // 
            this.ReviewPageUIElement.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.Active;
            this.ReviewPageUIElement.AssemblyName = "Sage.Windows.Forms.ELNETIA.ArchiveWizard.dll";
            this.ReviewPageUIElement.CodeBase = "tsPath://Shared/";
            this.ReviewPageUIElement.ElementDescription = "";
            this.ReviewPageUIElement.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.ReviewPageUIElement";
            this.ReviewPageUIElement.ElementTitle = "Review";
            this.ReviewPageUIElement.LinkText = "Review";
            this.ReviewPageUIElement.ParentLinkText = "Review";
            this.ReviewPageUIElement.SubLevelElement = false;
            // 
            // MovePageUIElement
            // 
            this.MovePageUIElement.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.Active;
            this.MovePageUIElement.AssemblyName = "Sage.Windows.Forms.ELNETIA.ArchiveWizard.dll";
            this.MovePageUIElement.CodeBase = "tsPath://Shared/";
            this.MovePageUIElement.ElementDescription = "";
            this.MovePageUIElement.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.MovePageUIElement";
            this.MovePageUIElement.ElementTitle = "Moving";
            this.MovePageUIElement.LinkText = "Move";
            this.MovePageUIElement.ParentLinkText = "Move";
            this.MovePageUIElement.SubLevelElement = false;
            // 
            // FinishPageUIElement
            // 
            this.FinishPageUIElement.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.Active;
            this.FinishPageUIElement.AssemblyName = "Sage.Windows.Forms.ELNETIA.ArchiveWizard.dll";
            this.FinishPageUIElement.CodeBase = "tsPath://Shared/";
            this.FinishPageUIElement.ElementDescription = "";
            this.FinishPageUIElement.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.FinishPageUIElement";
            this.FinishPageUIElement.ElementTitle = "Finished";
            this.FinishPageUIElement.LinkText = "Finished";
            this.FinishPageUIElement.ParentLinkText = "Finished";
            this.FinishPageUIElement.SubLevelElement = false;
            // 
            // archiveWizardFrameLayout
            // 
            this.archiveWizardFrameLayout.AutoScroll = true;
            this.archiveWizardFrameLayout.AutoScrollMinSize = new System.Drawing.Size(440, 312);
            this.archiveWizardFrameLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.archiveWizardFrameLayout.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.archiveWizardFrameLayout.Location = new System.Drawing.Point(0, 0);
            this.archiveWizardFrameLayout.Name = "archiveWizardFrameLayout";
            this.archiveWizardFrameLayout.ShowApplicationHeaderBar = false;
            this.archiveWizardFrameLayout.ShowContentDescriptionArea = true;
            this.archiveWizardFrameLayout.ShowFrameControlArea = true;
            this.archiveWizardFrameLayout.ShowImageArea = false;
            this.archiveWizardFrameLayout.ShowNavigationBar = false;
            this.archiveWizardFrameLayout.ShowNavigationImageArea = false;
            this.archiveWizardFrameLayout.ShowStatusBarArea = false;
            this.archiveWizardFrameLayout.Size = new System.Drawing.Size(568, 392);
            this.archiveWizardFrameLayout.StatusBarAreaControl = null;
            this.archiveWizardFrameLayout.TabIndex = 0;
            // 
            // ArchiveWizardControl
            // 
            this.Controls.Add(this.archiveWizardFrameLayout);
            this.Name = "ArchiveWizardControl";
            this.Size = new System.Drawing.Size(568, 392);
            ((System.ComponentModel.ISupportInitialize)(this.archiveWizardConfig)).EndInit();
            this.ResumeLayout(false);

        }

        #region Events

        /// <summary>
        /// Raised when the <see cref="Cancel"/> button is clicked.
        /// </summary>
        public event Sage.Windows.Forms.Controls.WizardComponent.FrameControlsCancelEventHandler CancelClicked;

        /// <summary>
        /// Raised when the <see cref="Finish"/> button is clicked.
        /// </summary>
        public event Sage.Windows.Forms.Controls.WizardComponent.FrameControlsCancelEventHandler FinishClicked;

        /// <summary>
        /// Called when the component refreshes the frame buttons. It hides Finish Later and
        /// re-disables any button a step turned off, because the refresh could otherwise enable it
        /// again. It never enables buttons itself.
        /// </summary>
        private void archiveWizardConfig_UpdateFrameControlsStatus()
        {
            archiveWizardConfig.FrameControls.FinishLaterButtonContainer.Visible = false;

            if (_disableNext)
            {
                archiveWizardConfig.FrameControls.NextButtonContainer.Enabled = false;
            }

            if (_disableBack)
            {
                archiveWizardConfig.FrameControls.BackButtonContainer.Enabled = false;
            }

            if (_disableCancel)
            {
                archiveWizardConfig.FrameControls.CancelButtonContainer.Enabled = false;
            }
            SetDefaultButton();
        }

        /// <summary>
        /// Forwards the original sender and CancelEventArgs, so a host handler can set Cancel and
        /// it reaches the component.
        /// </summary>
        private void OnCancelClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (CancelClicked != null)
            {
                CancelClicked(sender,e);
            }
        }

        private void OnFinishClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (FinishClicked != null)
            {
                FinishClicked(sender,e);
            }
        }

        /// <summary>
        /// The help topic is read by position: with two warning steps, index 1 gives the first
        /// warning's topic and index 3 gives Select_Data.htm.
        /// </summary>
        private void OnHelpClicked(object sender, EventArgs e)
        {
            string path = Sage.Configuration.Paths.ResolveUrl("tsPath://Help/MoveDataWizard.chm");
            int index = this.archiveWizardConfig.CurrentElementIndex;
            string file = _HelpTopics[index].ToString();
            // An empty topic string, which a step's metadata may supply, shows no help.
            if (file != string.Empty)
            {
                 _helpProvider.ShowHelpPage(this, path, file);
            }
        }

        /// <summary>
        /// Leaving a page clears all disable flags so the next page starts with the component's
        /// default button states.
        /// </summary>
        private void OnNextClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            InitializeButtonStateFlags();
        }

        private void OnBackClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            InitializeButtonStateFlags();
        }

        private void InitializeButtonStateFlags()
        {
            _disableBack = false;
            _disableNext = false;
            _disableCancel = false;
        }

        /// <summary>
        /// Disables Finish, Back, Next and Cancel together. Finish has no flag, so a later status
        /// refresh does not reapply its disabled state.
        /// </summary>
        private void wizardPage_DisableNavBarButtons(object sender, EventArgs e)
        {
            archiveWizardConfig.FrameControls.FinishButtonContainer.Enabled = false;

            //Disable back button
            archiveWizardConfig.FrameControls.BackButtonContainer.Enabled = false;
            _disableBack = true;

            //Disable next button
            archiveWizardConfig.FrameControls.NextButtonContainer.Enabled = false;
            _disableNext = true;

            //Disable cancel button
            archiveWizardConfig.FrameControls.CancelButtonContainer.Enabled = false;
            _disableCancel = true;
            SetDefaultButton();
        }


        /// <summary>
        /// Next is enabled before PerformClick because a Button raises Click only when it is
        /// enabled. The resulting navigation then clears the disable flags through OnNextClicked.
        /// </summary>
        private void wizardPage_ClickNext(object sender, EventArgs e)
        {
            archiveWizardConfig.FrameControls.NextButtonContainer.Enabled = true;
            archiveWizardConfig.FrameControls.NextButton.PerformClick();
        }


        /// <summary>
        /// Each handler pair changes one button's container and its flag together, then
        /// recalculates the default button.
        /// </summary>
        private void wizardPage_DisableNext(object sender, EventArgs e)
        {
            archiveWizardConfig.FrameControls.NextButtonContainer.Enabled = false;
            _disableNext = true;
            SetDefaultButton();
        }

        private void wizardPage_DisableBack(object sender, EventArgs e)
        {
            archiveWizardConfig.FrameControls.BackButtonContainer.Enabled = false;
            _disableBack = true;
            SetDefaultButton();
        }

        private void wizardPage_DisableCancel(object sender, EventArgs e)
        {
            archiveWizardConfig.FrameControls.CancelButtonContainer.Enabled = false;
            _disableCancel = true;
            SetDefaultButton();
        }

        private void wizardPage_EnableNext(object sender, EventArgs e)
        {
            archiveWizardConfig.FrameControls.NextButtonContainer.Enabled = true;
            _disableNext = false;
            SetDefaultButton();
        }

        private void wizardPage_EnableBack(object sender, EventArgs e)
        {
            archiveWizardConfig.FrameControls.BackButtonContainer.Enabled = true;
            _disableBack = false;
            SetDefaultButton();
        }

        private void wizardPage_EnableCancel(object sender, EventArgs e)
        {
            archiveWizardConfig.FrameControls.CancelButtonContainer.Enabled = true;
            _disableCancel = false;
            SetDefaultButton();
        }

        /// <summary>
        /// Only the Review step is wired to this handler.
        /// </summary>
        private void wizardPage_ChangeNextButtonText(object sender, ChangeTextEventArgs e)
        {
            archiveWizardConfig.FrameControls.AlternateTextForNextButton = e.Text;
        }

        /// <summary>
        /// Builds the inserted steps and the help list together so their positions match. The fixed
        /// order from InitializeComponent is Welcome 0, Select Data 1, Log 2, silent Log 3, Review
        /// 4, Move 5, Finished 6.
        /// </summary>
        private void AddCustomWizardElements(ArchiveMetaData archiveData)
        {
            try
            {
                //Welcome Page is zero
                this._HelpTopics.Add("Welcome.htm");
                //Insert Warning elements starting at position 1
                ElementMetaData[] warningElementInfo = archiveData.WarningElements();
                // Warnings are inserted right after Welcome and are created active. With 2
                // warnings they take positions 1 and 2, and the call returns 3, the new position
                // of Select Data.
                int lastElementIndex = CreateCustomWizardElements(warningElementInfo, 1, _warningElements, true, _resourceManager.GetString("DEFAULT_WARNING_TITLE"));

                this._HelpTopics.Add("Select_Data.htm");
                //Insert Criteria Elements starting at last Warning element index + Select Data element(1)
                ElementMetaData[] criteriaElementInfo = archiveData.CriteriaElements();
                // Criteria start just after Select Data. Continuing the example, Select Data is at
                // 3, so criteria start at 4; with 1 criterion the call returns 5.
                lastElementIndex = CreateCustomWizardElements(criteriaElementInfo, lastElementIndex + 1, _criteriaElements, false, _resourceManager.GetString("DEFAULT_CRITERIA_TITLE"));

                this._HelpTopics.Add("Log.htm");
                // Two entries keep the index aligned with both JournalPageUIElement and
                // JournalPageNonUIElement, which occupy two slots.
                this._HelpTopics.Add("Log.htm"); //There is no NonUI Element in the wizard so repeat help here
                this._HelpTopics.Add("Review.htm");

                //Insert Preprocession Elements starting at last Criteria element index + Journal element(1) + silent Journal element(1) + Review element(1)
                ElementMetaData[] preprocessingElement = archiveData.PreprocessingElements();
                // Continuing the example, Log is at 5, silent Log at 6 and Review at 7, so
                // preprocessing steps go in at 5 + 3 = 8. The return value is not needed because
                // Move and Finished already follow.
                CreateCustomWizardElements(preprocessingElement, lastElementIndex + 3, _preprocessingElements, false, String.Empty);

                this._HelpTopics.Add("Moving_Data.htm");
                this._HelpTopics.Add("Finished.htm");
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.ErrorTrace.WriteLine(this, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Inserts each metadata element at consecutive positions from index and returns the
        /// position after the last one. An empty array inserts nothing and returns index unchanged.
        /// </summary>
        private int CreateCustomWizardElements(ElementMetaData[] elements, int index, System.Collections.ArrayList list, bool activateElements, string defaultTitle)
        {
            try
            {
                if (elements.Length > 0)
                {
                    foreach(ElementMetaData element in elements)
                    {
                        WizardElementProperties newElement = CreateWizardElement(element, activateElements, defaultTitle);
                        this.archiveWizardConfig.ElementPropertyCollection.Insert(index, newElement);
                        index++;
                        list.Add(new CustomWizardElement(element.ID, newElement));
                        // One help topic per inserted step keeps _HelpTopics parallel to the
                        // element collection.
                        this._HelpTopics.Add(element.HelpTopic);
                    }
                }
                return index;
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.ErrorTrace.WriteLine(this, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Custom steps have no parent link text and are never sub-level.
        /// </summary>
        private WizardElementProperties CreateWizardElement(ElementMetaData element, bool activateElement, string defaultTitle)
        {
            try
            {
                WizardElementProperties newElement = new WizardElementProperties();
                if (activateElement)
                {
                    newElement.ActiveElement = GlobalEnums.ActiveElementEnum.Active;
                }
                else
                {
                    newElement.ActiveElement = GlobalEnums.ActiveElementEnum.Passive;
                }
                newElement.AssemblyName = element.Assembly;
                newElement.CodeBase = element.Codebase;
                newElement.ElementDescription = string.Empty;
                newElement.ElementFullClassName = element.Type;
                string title = element.Title;
                // Only an exact empty string falls back to defaultTitle; preprocessing steps pass
                // String.Empty, so an untitled one stays untitled.
                if (title == string.Empty)
                {
                    title = defaultTitle;
                }
                newElement.ElementTitle = title;
                newElement.LinkText = title;
                newElement.ParentLinkText = string.Empty;
                newElement.SubLevelElement = false;
                return newElement;
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.ErrorTrace.WriteLine(this, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// For each ID only the first wrapper with that ID is activated. IDs with no match are
        /// ignored, and a null array does nothing.
        /// </summary>
        private void ActivateElements(string[] elementIDs, System.Collections.ArrayList elements)
        {
            if (elementIDs != null)
            {
                for(int index = 0; index < elementIDs.Length; index++)
                {
                    string id = elementIDs[index];
                    foreach(CustomWizardElement element in elements)
                    {
                        if (element.ID == id)
                        {
                            element.ActivateElement();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Steps that do not implement IEnableNavigationButtons are left unwired.
        /// </summary>
        private void AddNavigationButtonControlToElement(CustomWizardElement element)
        {
            // Element calls ElementObject on each read, so this works on the step object as it
            // exists now.
            IEnableNavigationButtons navButtonElement = element.Element as IEnableNavigationButtons;
            if (navButtonElement != null)
            {
                navButtonElement.DisableBack += new EventHandler(this.wizardPage_DisableBack);
                navButtonElement.EnableBack += new EventHandler(this.wizardPage_EnableBack);
                navButtonElement.DisableNext += new EventHandler(this.wizardPage_DisableNext);
                navButtonElement.EnableNext += new EventHandler(this.wizardPage_EnableNext);
                navButtonElement.DisableCancel += new EventHandler(this.wizardPage_DisableCancel);
                navButtonElement.EnableCancel += new EventHandler(this.wizardPage_EnableCancel);
            }
        }

        /// <summary>
        /// Review can disable and enable Next and Back and relabel Next. Move can lock the whole
        /// bar and advance by itself, and Finished can disable Back.
        /// </summary>
        private void RegisterForPageEvents()
        {
            ReviewPageUIElement uiElement = (ReviewPageUIElement)this.ReviewPageUIElement.ElementObject();
            uiElement.DisableNext += new System.EventHandler(this.wizardPage_DisableNext);
            uiElement.EnableNext += new System.EventHandler(this.wizardPage_EnableNext);
            uiElement.DisableBack += new System.EventHandler(this.wizardPage_DisableBack);
            uiElement.EnableBack += new System.EventHandler(this.wizardPage_EnableBack);
            uiElement.ChangeNextButtonText += new ChangeTextEventHandler(this.wizardPage_ChangeNextButtonText);

            foreach (CustomWizardElement element in _criteriaElements)
            {
                AddNavigationButtonControlToElement(element);
            }
            foreach (CustomWizardElement element in _preprocessingElements)
            {
                // Only preprocessing steps are given the ability to advance the wizard themselves.
                IClickNext clickNextElement = element.Element as IClickNext;
                if (clickNextElement != null)
                {
                    clickNextElement.ClickNext += new EventHandler(this.wizardPage_ClickNext);
                }
                AddNavigationButtonControlToElement(element);
            }

            // Both the Move and Finished casts assume these slots hold the named step types.
            MovePageUIElement moveUIElement = (MovePageUIElement)this.MovePageUIElement.ElementObject();
            //Wire-up the MovePageUIElement DisableNavBarButtons event
            moveUIElement.DisableNavBarButtons += new EventHandler(this.wizardPage_DisableNavBarButtons);
            moveUIElement.ClickNext += new EventHandler(this.wizardPage_ClickNext);

            FinishPageUIElement finishUIElement = (FinishPageUIElement)this.FinishPageUIElement.ElementObject();
            finishUIElement.DisableBack += new System.EventHandler(this.wizardPage_DisableBack);      
        }

        /// <summary>
        /// Priority is Finish, then Next, then Back. If none is enabled, AcceptButton keeps its
        /// previous value.
        /// </summary>
        private void SetDefaultButton()
        {
            if (this.archiveWizardConfig.FrameControls.FinishButtonContainer.Enabled)
            {
                this.AcceptButton = this.archiveWizardConfig.FrameControls.FinishButton;
                return;
            }
            if (this.archiveWizardConfig.FrameControls.NextButtonContainer.Enabled)
            {
                this.AcceptButton = this.archiveWizardConfig.FrameControls.NextButton;
                return;
            }
            if (this.archiveWizardConfig.FrameControls.BackButtonContainer.Enabled)
            {
                this.AcceptButton = this.archiveWizardConfig.FrameControls.BackButton;
            }
        }

        /// <summary>
        /// Raised when the <see cref="DefaultButton"/> property changes.
        /// </summary>
        public event EventHandler DefaultButtonChanged;

        #endregion
	}

    /// <summary>
    /// Pairs a metadata element ID with the inserted step properties so steps can be looked up and
    /// switched by ID.
    /// </summary>
    internal class CustomWizardElement
    {
        private WizardElementProperties _element;
        private string _id = string.Empty;

        public CustomWizardElement(string id, WizardElementProperties element)
        {
            _id = id;
            _element = element;
        }

        public string ID
        {
            get { return _id; }
        }

        public IElement Element
        {
            // Resolves the live step object on each access rather than caching it.
            get { return (IElement)_element.ElementObject(); }
        }

        /// <summary>
        /// Switches the step to active; CreateWizardElement creates criteria and preprocessing
        /// steps as passive.
        /// </summary>
        public void ActivateElement()
        {
            _element.ActiveElement = GlobalEnums.ActiveElementEnum.Active;
        }

        public void DeactivateElement()
        {
            _element.ActiveElement = GlobalEnums.ActiveElementEnum.Passive;
        }

    }
}
