/*
 * Hosts a multi-page wizard: it places its navigation bar, command button frame, description area,
 * content host, header and image parts into the layout host assigned to WizardHost, and treats the
 * ordered WizardElementProperties list as the pages. Assigning WizardHost places the parts and
 * subscribes to their events. EndInit, or an explicit InitializeElements call when
 * DelayInitialization is set, can ask the client for configuration, build each element once, build
 * the navigation links, restore the last active element from a status store and activate it. Back,
 * Next and link clicks all go through DoActivateElement, which deactivates the shown control
 * through ContentHost before activating the target; UpdateFrameButtons then recomputes the
 * buttons. Finish, Finish Later, Cancel and Close deactivate with the FinalDeactivation direction,
 * save the current element's class name and raise CloseParent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

using Sage.Windows.Forms.CommonLayoutControls;

using Sage.Windows.Forms.Controls.WizardComponent.Properties;
using Sage.Formatting;

namespace Sage.Windows.Forms.Controls.WizardComponent
{
	/// <summary>
	/// The Wizard Component ties together the different parts of the Wizard interface
	/// into one cohesive part.  The wizard component facilitates the use of multiple
	/// user controls having different appearances and behaviors via a single 
	/// management point, whereas in a traditional wizard the calling object 
	/// can only control the behavior (i.e. the programmer can put different behavior
	/// on different pages, but is tied to one appearance)
	/// </summary>
	[ToolboxItem(true)]
	public sealed class WizardConfigurationComponent : System.ComponentModel.Component, System.ComponentModel.ISupportInitialize
	{
		#region Fields
		/// <summary>
		/// Read by InitializeLayoutAreas when WizardHost is assigned, so it must be set before then
		/// to disable the content area; UpdateFrameButtons and the status store read it every time.
		/// </summary>
		private bool	_bPreviewMode;
		/// <summary>
		/// When true, EndInit skips InitializeElements and the client has to call it.
		/// </summary>
		private bool	_bDelayInitialization;
		/// <summary>
		/// Set after the first InitializeElements that reaches InitializeWizardPage; from then on
		/// UpdateUIElements and InitializeNavigationBar return at once, so later calls only
		/// reactivate and refresh the buttons.
		/// </summary>
		private bool	_bInitializedOnce;
		/// <summary>
		/// Forces the start at index 0 and also stops SetCurrentElementIndexInconfigurationStorage
		/// from writing.
		/// </summary>
		private bool	_bAlwaysFirstPage;
		/// <summary>
		/// Once true, Finish stays enabled on every page outside preview mode and Finish Later is
		/// hidden.
		/// </summary>
		private bool	_bWizardComeplete;
		//The following objects represent the necessary parts of the wizard user interface
		private		WizardNavigationBar								_refNavigationBar;
		/// <summary>
		/// Created only by the FrameControls getter, which InitializeLayoutAreas calls only when
		/// the host shows the frame control area; many methods treat null here as "no button
		/// frame".
		/// </summary>
		private		WizardCommandButtonsFrame						_refFrameControls;
		private		ContentDescriptionControl						_refDescriptionControl;

		/// <summary>
		/// Layout host that receives the parts; it must be non-null before InitializeElements
		/// raises InitializationInformationRequested.
		/// </summary>
		private		ILayoutControl									_wizardHost;
		private		WizardContentHost								_refContentHost;
		private		ApplicationHeaderControl						_refAppHeader;
		private		LozengesControl									_refLozenges;
		private		LayoutImageControl								_refLayoutImage;

		/// <summary>
		/// Page order; CurrentElementIndex and every event's element index refer to positions in
		/// this list, not in the navigation links.
		/// </summary>
		private		List<WizardElementProperties>				_lstWizardElements;
		/// <summary>
		/// Element index, converted to a navigation link position by InterpretedLinkIndex when the
		/// bar highlight is moved.
		/// </summary>
		private		int												_currentElementIndex;
		#endregion

		#region Members for Storing and Retrieving the active element ID in configuration XML files
		/// <summary>
		/// Passed to ElementObject and GetIElementObject when elements are created or fetched.
		/// </summary>
		private		object											_objWorkingSetReference;
		/// <summary>
		/// Full path of the status file that holds the last active element.
		/// </summary>
		private		string											_wizStatusStore;
		/// <summary>
		/// Key under which the last active element is kept in the status file.
		/// </summary>
		private		string											_wizID;
		/// <summary>
		/// Created lazily on the first read or write using the id and path at that moment; later
		/// changes to them do not recreate it.
		/// </summary>
		private		WizardStatusStorage								_wizStatusRW;
		/// <summary>
		/// Set before every ContentHost.ControlDeactivate call, because OnElementDeactivating reads
		/// it to tell the element which way it is leaving.
		/// </summary>
		private		ElementDeactivationDirection					_eDirection;
		/// <summary>
		/// Used to replace custom tokens in titles and descriptions, and handed to the navigation
		/// bar.
		/// </summary>
		private		Sage.Formatting.IStringFormatter				_oStringFormatter;
		#endregion
		/// <summary>
		/// Raised by OnBack before moving; setting Cancel stops the move.
		/// </summary>
		[Category("Frame Control Events")]     public event FrameControlsCancelEventHandler 				BackClicked;
		/// <summary>
		/// Raised by OnNext before moving; setting Cancel stops the move.
		/// </summary>
		[Category("Frame Control Events")]     public event FrameControlsCancelEventHandler 				NextClicked;
		/// <summary>
		/// Raised only after the shown control has deactivated; Cancel skips saving the status, but
		/// CloseParent is still raised with the same arguments.
		/// </summary>
		[Category("Frame Control Events")]     public event FrameControlsCancelEventHandler 				FinishClicked;
		/// <summary>
		/// Same sequence as FinishClicked, raised from the Finish Later button.
		/// </summary>
		[Category("Frame Control Events")]     public event FrameControlsCancelEventHandler 				FinishLaterClicked;
		/// <summary>
		/// Raised before any deactivation; setting Cancel stops deactivation, the status save and
		/// CloseParent.
		/// </summary>
		[Category("Frame Control Events")]     public event FrameControlsCancelEventHandler 				CancelClicked;
		/// <summary>
		/// Raised after a successful deactivation from the Close button, which is shown in preview
		/// mode.
		/// </summary>
		[Category("Frame Control Events")]     public event FrameControlsCancelEventHandler 				CloseClicked;
		/// <summary>
		/// Raised for the Help button and for help requests coming from the content host or the
		/// button frame.
		/// </summary>
		[Category("Frame Control Events")]     public event FrameControlsEventHandler 						HelpClicked;
		/// <summary>
		/// Raised after Finish, Finish Later, Close and an uncancelled Cancel; handlers receive the
		/// same CancelEventArgs and must check Cancel themselves.
		/// </summary>
		public event EventHandler CloseParent;
		
		/// <summary>
		/// Raised from UpdateFrameButtons, with no arguments, after the default button states are
		/// set and before UpdateCommandButtonsDisplay.
		/// </summary>
		[System.Obsolete("This method will be removed in post 2007 release. Hence do not use this event anymore.\nPlease use 'UpdateCommandButtonsVisibility' event instead")]
		public  event FrameControlsUpdateEventHandler				UpdateFrameControlsStatus;

		/// <summary>
		/// Raised with the element index when Activate returns false; a failed OneTimePreActivate
		/// does not raise it.
		/// </summary>
		public event ElementActivationFailedEventHandler OnActivationFailed;
		/// <summary>
		/// Raised with CurrentElementIndex when the shown element refuses to deactivate.
		/// </summary>
		public event ElementDeactivationFailedEventHandler OnDeactivationFailed;
		/// <summary>
		/// Raised after Activate is called, whether it succeeded or not.
		/// </summary>
		public event ElementActivatedEventHandler ElementActivated;

		/// <summary>
		/// InitializeElements fills the arguments with the host's current area flags, then reads
		/// back the working set, configuration file, wizard id and the area flags the handler
		/// chose.
		/// </summary>
		[Category(WIZ_EVENTS_CATEGORY), Description("you should subscribe to this event if and only if you are configuring your wizard via configuration xml file.\n You must provide information via properties on event argument class available to you in this event's handler")] public event EventHandler<WizardInitializationEventArgs> InitializationInformationRequested;
		[Category(WIZ_EVENTS_CATEGORY), Description("You should subscribe to this event if you need to override the default visibility or accessibility of the command buttons (Back/Next and so on) of wizard"+
											"You can specify these options via the properties available on the event argument provided as a parameter of the event handler"+
											"If you have subscribed to 'UpdateFrameControlsStatus' event, you refactor your code to subscribe to this event instead")] 
		public event EventHandler<WizardButtonDisplayEventArgs> UpdateCommandButtonsDisplay;

		/// <summary>
		/// Raised while restoring the last active page, unless preview mode or AlwaysShowFirstPage
		/// applies; the id and the combined path plus file name are kept for the later status
		/// write.
		/// </summary>
		[Category(WIZ_EVENTS_CATEGORY), Description("you should subscribe to this event so that you can pass in the information required by the wizard in order to store the status of the wizard. \n" +
		"For example if users halfway completed the wizard and closed the window, wizard will know where to start next time they launch this wizard")]
		public event EventHandler<InfoForStoringWizardStatusEventArgs> InformationRequestedForStoringStatus;

		#region Constructors
		/// <summary>
		/// Adding itself to the container lets the container dispose this component.
		/// </summary>
		public WizardConfigurationComponent(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		public WizardConfigurationComponent()
		{
			InitializeComponent();
		}
		#endregion

		#region Public Methods/Properties
		/// <summary>
		/// Category names used in the attributes on this class's events and properties.
		/// </summary>
		private const string FRAME_CONTROL_EVENT_CATEGORY = "Frame Control Events";
		private const string WIZ_CONFIG_PROP_CATEGORY = "Wizard Configuration Properties";
		private const string WIZ_EVENTS_CATEGORY = "General Wizard Events";

		/// <summary>
		/// The setter places the parts at once; assigning null throws NotSupportedException from
		/// InitializeLayoutAreas.
		/// </summary>
		[Description("Set the FrameLayoutControl object instance"), RefreshProperties(RefreshProperties.All)]
		public ILayoutControl WizardHost
		{ 
			get{ return _wizardHost;}
			set
			{
				_wizardHost = value;
				//now as soon as user control has been set, we can initialize the layout areas
				InitializeLayoutAreas();
			}
		}
		[Browsable(false)]
		public WizardNavigationBar NavigationBar
		{
			// The part getters create their control on first access and keep that instance
			// afterwards.
			get{ if(null == _refNavigationBar)	_refNavigationBar	= new WizardNavigationBar(); return _refNavigationBar;}
		}

		[Browsable(false)]
		public WizardCommandButtonsFrame FrameControls
		{
			get{if(null == _refFrameControls) _refFrameControls = new WizardCommandButtonsFrame(); return _refFrameControls;}
		}

		[Browsable(false)]
		public ContentDescriptionControl ContentDescription
		{
			get{ if(null == _refDescriptionControl) _refDescriptionControl = new ContentDescriptionControl(); return _refDescriptionControl;}
		}
		[Browsable(false)]
		public WizardContentHost ContentHost
		{
			get{if(null == _refContentHost) _refContentHost = new WizardContentHost() ; return _refContentHost;}
		}

		[Browsable(false)]
		public ApplicationHeaderControl ApplicationHeader
		{
			// First creation also creates the lozenges control, if it does not exist yet, and
			// attaches it as the header's lozenges area.
			get{if( _refAppHeader == null) {_refAppHeader = new ApplicationHeaderControl();
										if(_refLozenges == null){ _refLozenges = new LozengesControl() ;}
										_refAppHeader.LozengesAreaControl = _refLozenges;} return _refAppHeader;}
		}

		[Browsable(false)]
		public LayoutImageControl LayoutImage
		{
			get{if(null == _refLayoutImage) _refLayoutImage = new LayoutImageControl(); return _refLayoutImage;}
		}
		/// <summary>
		/// Read by UpdateFrameButtons only, so it takes effect on the next button refresh.
		/// </summary>
		[Browsable(false)]
		public bool WizardCompleted
		{
			get { return _bWizardComeplete; }
			set { _bWizardComeplete = value; }
		}

		[Description("Select True for Preview Mode and False for Normal Mode"), Category(WIZ_CONFIG_PROP_CATEGORY), Localizable(true), RefreshProperties(RefreshProperties.All)]
		public bool PreviewMode
		{
			get {return _bPreviewMode;}
			set {_bPreviewMode = value;}
		}

		[Category(WIZ_CONFIG_PROP_CATEGORY),Description("Set this flag to true if you want to delay the initialization and activation of elements. Client should call the initialization routine if flag is set to true."), Localizable(true), RefreshProperties(RefreshProperties.All)]
		public bool DelayInitialization
		{
			get {return _bDelayInitialization;}
			set {_bDelayInitialization = value;}
		}
		/// <summary>
		/// Forwards to the layout image control, creating that control if needed.
		/// </summary>
		[Category(WIZ_CONFIG_PROP_CATEGORY), Localizable(true), RefreshProperties(RefreshProperties.All)]
		public Image ImageforLayoutImage
		{
			get{return LayoutImage.LayoutImage;}
			set{LayoutImage.LayoutImage = value;}
		}

		/// <summary>
		/// Order here is page order; AssignConfigurationFile replaces the whole list.
		/// </summary>
		[Description("This is a collection of WizardElementProperties objects. Click button on the right to open the collection dialog and add the set of the properties you need to configure your wizard"), Category(WIZ_CONFIG_PROP_CATEGORY), Localizable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), RefreshProperties(RefreshProperties.All)]
		public List<WizardElementProperties> ElementPropertyCollection
		{
			get { if(_lstWizardElements == null) _lstWizardElements = new List<WizardElementProperties>(); return _lstWizardElements; }
			set { _lstWizardElements = value; }
		}

		/// <summary>
		/// Default header title, used whenever the active element has no title of its own.
		/// </summary>
		private		string		_sApplicationTitle	= "";
		[Description("Application title to display in the Header area of the layout"), Category(WIZ_CONFIG_PROP_CATEGORY), Localizable(true), RefreshProperties(RefreshProperties.All)]
		public string ApplicationTitle
		{
			get { return _sApplicationTitle ; }
			// Pushes the title to the header at once, creating the header if needed.
			set { _sApplicationTitle = value; ApplicationHeader.ApplicationTitle = _sApplicationTitle; }
		}

		[Description("Set this property to true if you always want wizard to start with First page in the collection, False if Wizard should lookup the last active page from wizard's settings store"), Category(WIZ_CONFIG_PROP_CATEGORY), Localizable(true), RefreshProperties(RefreshProperties.All)]
		public bool AlwaysShowFirstPage
		{
			get { return _bAlwaysFirstPage; } 
			set { _bAlwaysFirstPage = value; }
		}

		/// <summary>
		/// The value is not range-checked; when a host and navigation bar exist, the setter indexes
		/// ElementPropertyCollection through InterpretedLinkIndex, so it must be a valid element
		/// index.
		/// </summary>
		[Browsable(false)]
		public int CurrentElementIndex
		{
			get 
			{ 
				return _currentElementIndex;			
			}
			set	
			{  
				if(WizardHost != null && _refNavigationBar != null)
				{
					// An element without a link in the bar, such as a non-display element, maps to
					// -1 here.
					NavigationBar.SetActiveLink(InterpretedLinkIndex(value));
				}
				_currentElementIndex = value; 	
			}
		}

		/// <summary>
		/// Must be set before elements are first created, because ElementObject receives it then.
		/// </summary>
		[Browsable(false)]
		public object WorkingSetAsObjectReference
		{
			get{return _objWorkingSetReference;}
			set{_objWorkingSetReference = value;}
		}
		#endregion

		#region Public functions to manipulate display
		/// <summary>
		/// Fills the description area and header from one element's settings; called by
		/// DoActivateElement only for display elements.
		/// </summary>
		public void UpdateAreaText(WizardElementProperties wizProp)
		{
			// An element that implements IElementTitle supplies its own title; otherwise the
			// configured ElementTitle is used, with custom tokens replaced.
			IElement e				= wizProp.GetIElementObject();
			IElementTitle title		= e as IElementTitle;
			if(null != title)
			{
				ContentDescription.ContentTitle = title.Title;
			}
			else
			{
				ContentDescription.ContentTitle			= 
					StringFormatHelper.ReplaceCustomTokens(wizProp.ElementTitle, _oStringFormatter);
			}
			ContentDescription.ContentDescription	= 
				StringFormatHelper.ReplaceCustomTokens(wizProp.GetIElementObject().Description, _oStringFormatter);

			// Uses the element's own header title when it has one, otherwise the component-wide
			// ApplicationTitle.
			ApplicationHeader.ApplicationTitle = wizProp.IsPerElementApplicationTitle()?wizProp.GetPerElementApplicationTitle():_sApplicationTitle;
		}

		/// <summary>
		/// Does nothing until both a host and a button frame exist.
		/// </summary>
		public void UpdateFrameButtons()
		{
			if(WizardHost != null && _refFrameControls != null)
			{
				// Back depends only on the index, not on whether earlier pages are enabled; at
				// index 0 it is disabled.
				_refFrameControls.BackButtonContainer.Enabled	= (CurrentElementIndex != 0);
				bool bIsLastActiveElement						= IsLastActivePage() ;
				_refFrameControls.NextButtonContainer.Enabled	= !(bIsLastActiveElement);
				// Example: with four elements, index 3 disabled and the current index 2,
				// IsLastActivePage is true, so Next is disabled and Finish is enabled outside
				// preview mode.
				_refFrameControls.FinishButtonContainer.Enabled = (WizardCompleted | bIsLastActiveElement) && !PreviewMode ;
				_refFrameControls.CloseButtonContainer.Visible	= PreviewMode ;
				// Finish Later and Cancel are hidden in preview mode, where Close is shown
				// instead.
				_refFrameControls.FinishLaterButtonContainer.Visible = !PreviewMode && !WizardCompleted;
				_refFrameControls.CancelButtonContainer.Visible = !PreviewMode;

				// The older event is raised first, so UpdateCommandButtonsDisplay handlers see and
				// can override whatever it changed.
				if(UpdateFrameControlsStatus != null)
				{
					UpdateFrameControlsStatus();
				}
				if(UpdateCommandButtonsDisplay != null)
				{
					// The arguments start from the current states, so a handler that changes
					// nothing leaves all seven buttons as they are.
					WizardButtonDisplayEventArgs eventArgs = new WizardButtonDisplayEventArgs();
					//Just give control an ability to override the button settings.
					eventArgs.ShowBack			= _refFrameControls.BackButtonContainer.Visible;
					eventArgs.ShowNext			= _refFrameControls.NextButtonContainer.Visible;
					eventArgs.ShowFinish		= _refFrameControls.FinishButtonContainer.Visible;
					eventArgs.ShowFinishLater	= _refFrameControls.FinishLaterButtonContainer.Visible;
					eventArgs.ShowHelp			= _refFrameControls.HelpButtonContainer.Visible;
					eventArgs.ShowCancel		= _refFrameControls.CancelButtonContainer.Visible;
					eventArgs.ShowClose			= _refFrameControls.CloseButtonContainer.Visible;
					eventArgs.EnableBack		= _refFrameControls.BackButtonContainer.Enabled;
					eventArgs.EnableNext		= _refFrameControls.NextButtonContainer.Enabled;
					eventArgs.EnableFinish		= _refFrameControls.FinishButtonContainer.Enabled;
					eventArgs.EnableFinishLater	= _refFrameControls.FinishLaterButtonContainer.Enabled;
					eventArgs.EnableHelp		= _refFrameControls.HelpButtonContainer.Enabled;
					eventArgs.EnabelCancel		= _refFrameControls.CancelButtonContainer.Enabled;
					eventArgs.EnableClose		= _refFrameControls.CloseButtonContainer.Enabled;
					
					// After the handler returns, every visibility and enabled flag is copied back
					// to the buttons.
					UpdateCommandButtonsDisplay(this, eventArgs);

					//Now update the wizard settings based off information provided by the control
					_refFrameControls.BackButtonContainer.Enabled		= eventArgs.EnableBack;
					_refFrameControls.NextButtonContainer.Enabled		= eventArgs.EnableNext;
					_refFrameControls.FinishButtonContainer.Enabled		= eventArgs.EnableFinish;
					_refFrameControls.FinishLaterButtonContainer.Enabled= eventArgs.EnableFinishLater;
					_refFrameControls.HelpButtonContainer.Enabled		= eventArgs.EnableHelp;
					_refFrameControls.CancelButtonContainer.Enabled		= eventArgs.EnabelCancel;
					_refFrameControls.CloseButtonContainer.Enabled		= eventArgs.EnableClose;

					_refFrameControls.BackButtonContainer.Visible		= eventArgs.ShowBack;
					_refFrameControls.NextButtonContainer.Visible		= eventArgs.ShowNext;
					_refFrameControls.FinishButtonContainer.Visible		= eventArgs.ShowFinish;
					_refFrameControls.FinishLaterButtonContainer.Visible= eventArgs.ShowFinishLater;
					_refFrameControls.HelpButtonContainer.Visible		= eventArgs.ShowHelp;
					_refFrameControls.CancelButtonContainer.Visible		= eventArgs.ShowCancel;
					_refFrameControls.CloseButtonContainer.Visible		= eventArgs.ShowClose;
				}
			}
		}

		/// <summary>
		/// Public entry point, also called from EndInit; with an empty element list it only
		/// refreshes the buttons.
		/// </summary>
		public void InitializeElements()
		{
			if(InitializationInformationRequested != null)
			{
				WizardInitializationEventArgs eventArgs = new WizardInitializationEventArgs();
				eventArgs.ShowNavigationArea	= WizardHost.ShowNavigationBar;
				eventArgs.ShowImageArea			= WizardHost.ShowImageArea;
				eventArgs.ShowButtonArea		= WizardHost.ShowFrameControlArea;
				eventArgs.ShowApplicationHeader	= WizardHost.ShowApplicationHeaderBar;
				eventArgs.ShowDescriptionArea	= WizardHost.ShowContentDescriptionArea;
				eventArgs.ShowStatusArea		= WizardHost.ShowStatusBarArea;
				
				// The handler may replace the working set, load a configuration file and change
				// which areas are shown.
				InitializationInformationRequested(this, eventArgs);
				WorkingSetAsObjectReference		= eventArgs.WorkingSetReference;

				// Replaces ElementPropertyCollection before any element is built.
				AssignConfigurationFile(eventArgs.WizardConfigurationFile, eventArgs.WizardId);

				WizardHost.ShowNavigationBar			= eventArgs.ShowNavigationArea;
				WizardHost.ShowImageArea				= eventArgs.ShowImageArea;
				WizardHost.ShowApplicationHeaderBar		= eventArgs.ShowApplicationHeader;
				WizardHost.ShowContentDescriptionArea	= eventArgs.ShowDescriptionArea;
				WizardHost.ShowFrameControlArea	= eventArgs.ShowButtonArea;
				WizardHost.ShowContentDescriptionArea	= eventArgs.ShowDescriptionArea;
				// The combined navigation and image area stays visible if either of its halves is
				// shown.
				WizardHost.ShowNavigationImageArea	= eventArgs.ShowImageArea || eventArgs.ShowNavigationArea ;

			}
			// With no elements there is nothing to activate, so InitializeWizardPage and the
			// once-only flag are skipped.
			if(ElementPropertyCollection.Count <= 0)
			{
				UpdateFrameButtons();
				return;
			}
			//now initialize the individual elements and the navigation area
			InitializeWizardPage();
			//all initializations are done once, DONE!
			if(!_bInitializedOnce)  _bInitializedOnce = true;
		}

		/// <summary>
		/// Passes true as the initializing flag so the element is reactivated even if it is already
		/// current; the index and buttons are updated even when activation fails.
		/// </summary>
		public void ForceElementActivation(int nElementIndex)
		{//WARNING: This function might get removed from future version
			DoActivateElement(nElementIndex, true, true);
			CurrentElementIndex	= nElementIndex;
			UpdateFrameButtons();
		}

		/// <summary>
		/// Reads the element list for the given module id from the configuration file and replaces
		/// the current list.
		/// </summary>
		public void AssignConfigurationFile(string sConfigFile, string sModuleID)
		{
			WizardConfigFileReader	reader	= new WizardConfigFileReader(sConfigFile, sModuleID);
            ElementPropertyCollection			= reader.GetPropertiesCollection();
		}

		/// <summary>
		/// Only a navigation bar that already exists receives the formatter, so this should be
		/// called after WizardHost is assigned.
		/// </summary>
		public void SetCustomTokenReplacer(IStringFormatter oStringFormatter)
		{
			_oStringFormatter = oStringFormatter;
			if (null != _refNavigationBar)
			{
				_refNavigationBar.SetCustomTokenReplacer(_oStringFormatter);
			}
		}

		/// <summary>
		/// True as soon as any element that is not NotAvailable reports IsDirty; the remaining
		/// elements are not checked.
		/// </summary>
		public bool IsDirty()
		{
			int nCount = ElementPropertyCollection.Count;
			foreach(WizardElementProperties prop in ElementPropertyCollection)
			{
				// NotAvailable elements are skipped, so their element objects are never fetched
				// here.
				if( prop.ActiveElement != GlobalEnums.ActiveElementEnum.NotAvailable && prop.GetIElementObject().IsDirty )
					return true;
			}
			return false;
		}

		[Obsolete("This method will be removed immediately after 2007 release" +
"Please use the 'InfoForStoringWizardStatusEventArgs' event's argument to pass in this" +
"Information. You should refactor your code to do so ASAP when you come across this warning")]
		public void SetConfigurationFolderPath(string sConfigFolder)
		{
			// Combines the folder with the configured file name from the resources.
			_wizStatusStore		= Path.Combine(sConfigFolder, Resources.CONFIGFILENAME);
		}

		[Obsolete("This method will be removed immediately after 2007 release" +
"Please use the 'InfoForStoringWizardStatusEventArgs' event's argument to pass in this" +
"Information. You should refactor your code to do so ASAP when you come across this warning")]
		public void SetWizardAbbreviation(string sAbbr)
		{
			_wizID				= sAbbr;
		}

		#region Methods for closing the contianer window
		/// <summary>
		/// This method may launch the cancel button's message box if cancel button is visible( in normal mode)
		/// or it may launch the close button's click event if that is visible (in preview mode)
		/// DO NOT CALL THIS METHOD IF WINDOW IS BEING CLOSED via the Windows Close button on the window
		/// </summary>
		public bool CanClose()
		{
			// One CancelEventArgs is shared with the button handler, so whatever Cancel it ends
			// with decides the result; this assumes a button frame exists.
			System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
			
			// Checks Cancel, Finish Later, Close and Finish in that order and clicks only the
			// first visible one; if none is visible, the method returns true.
			if(_refFrameControls.CancelButtonContainer.Visible)
			{
				_refFrameControls.SimulateClickCancel(e);
			}
			else if (_refFrameControls.FinishLaterButtonContainer.Visible)
			{
				_refFrameControls.SimulateClickFinishLater(e);
			}
			else if (_refFrameControls.CloseButtonContainer.Visible)
			{
				_refFrameControls.SimulateClickClose(e);
			}
			else if(_refFrameControls.FinishButtonContainer.Visible)
			{
				_refFrameControls.SimulateClickFinish(e);
			}

			return !e.Cancel;
		}
		
		public void OnContentWindowClose()
		{
		}

		/// <summary>
		/// Calls FinalDeactivate on each enabled element in list order; the first refusal shows
		/// that element and returns false, and later elements are not asked.
		/// </summary>
		public bool ProcessFinalDeactivations()
		{
			foreach(WizardElementProperties prop in ElementPropertyCollection)
			{
				if(prop.ActiveElement == GlobalEnums.ActiveElementEnum.Enable &&
					!prop.GetIElementObject().FinalDeactivate())
				{
					ForceElementActivation(ElementPropertyCollection.IndexOf(prop));
					return false;
				}
			}
			return true;
		}
		#endregion
		#endregion

		#region Control Initializations
		/// <summary>
		/// Fills the host areas from the part getters; the navigation bar and image are assigned
		/// together, and only when the host shows their combined area.
		/// </summary>
		private void InitializeLayoutAreas()
		{
			if(WizardHost == null) throw new NotSupportedException();

			if(WizardHost.ShowNavigationImageArea)
			{
				WizardHost.NavigationBarControl = NavigationBar;
				WizardHost.ImageAreaControl		= LayoutImage;
			}
			if(WizardHost.ShowFrameControlArea)
			{
				WizardHost.FrameControlAreaControl = FrameControls;
			}
			WizardHost.ContentDescriptionAreaControl = ContentDescription;
			WizardHost.ContentAreaControl			= ContentHost;
			WizardHost.HeaderAreaControl			= ApplicationHeader;

			// Uses PreviewMode as it is at this moment; changing it later does not change the
			// content area.
			WizardHost.ContentAreaControl.Enabled	= !_bPreviewMode;

			// Subscription depends on which parts exist, so it has to follow the part assignments
			// above.
			RegisterEvents();
		}

		private void UpdateUIElements()
		{
			// Elements are built only once per component, even when InitializeElements is called
			// again.
			if(_bInitializedOnce) return;

			int nCount	= ContentHost.Controls.Count;
			// Iterates backwards so RemoveAt does not shift controls that have not been checked
			// yet; only UserControl children are removed.
			for(int i = nCount - 1; i >= 0; i--)
			{
				if(ContentHost.Controls[i] is UserControl)
				{
					ContentHost.Controls.RemoveAt(i);
				}
			}

			// For each element that may exist, a validator can mark it NotAvailable; otherwise an
			// empty description is filled from the configuration, a UserControl is added to the
			// content host, state changes are subscribed and OneTimeInitialization is called.
			foreach(WizardElementProperties prop in ElementPropertyCollection)
			{
				//just skip if would not exist
				if(prop.ActiveElement != GlobalEnums.ActiveElementEnum.NotAvailable)
				{
					// The element is created or fetched with the working set, so the working set
					// has to be set before this first pass.
					object element	= prop.ElementObject(WorkingSetAsObjectReference);
					//check if we are allowed to include object in wizard
					if(element is IElementValidator && !((IElementValidator)element).ElementAllowedToExist())
					{
						//This is a non-applicable element!
						prop.ActiveElement = GlobalEnums.ActiveElementEnum.NotAvailable;
					}
					else
					{
						//if the element needs a description, supply that thingy using the description supplied in the collection
						if(element is IElement && null != ((IElement)element).Description && ((IElement)element).Description.Length <= 0)
						{
							((IElement)element).Description = prop.ElementDescription;
						}
						//check if the elements are user controls if yes, Add them to the UserControlAreaControl
						if( element is UserControl)
						{
							// Controls are added in list order with the preview flag, so in
							// preview mode the host can show them read-only.
							ContentHost.AddControls( prop.ElementObject() as UserControl, PreviewMode );
						}
						//Registering the elements for element state change event
						if( element is IElementEvents)
						{
                            ((IElementEvents)element).ElementStateChanged += new ElementStatusChange(OnElementStateChanged);
						}
                        //This is the point where we call the one-time initialization of the element
                        ((IElement)element).OneTimeInitialization();
					}
				}
			}
		}
		/// <summary>
		/// Builds links only for available display elements, in list order; link i is therefore not
		/// generally element i, which is why the Interpreted index helpers exist.
		/// </summary>
		private NavigationLinkCollection GenerateNavigationCollection()
		{
			NavigationLinkCollection navLinks = new NavigationLinkCollection();
						
			try	
			{
				foreach(WizardElementProperties prop in ElementPropertyCollection)
				{
					if(prop.ActiveElement != GlobalEnums.ActiveElementEnum.NotAvailable &&  prop.GetIElementObject(WorkingSetAsObjectReference).IsDisplayElement)
					{
						// The link text is the element object's ToString().
						prop.NavigationLinkObject.NavigationItemName	= prop.ElementObject(WorkingSetAsObjectReference).ToString();
						navLinks.Add(prop.NavigationLinkObject);
					}
				}
			}
			catch(Exception ex)
			{
                // On an exception a message box is shown and the links gathered so far are still
                // returned.
                System.Windows.Forms.MessageBox.Show("GenerateNavigationCollection() failed : "+ex.Message);
			}
			return navLinks;
		}
		private void InitializeNavigationBar()
		{
            // Runs only once and only when the navigation bar was placed in the host.
            if (WizardHost != null && _refNavigationBar != null && !_bInitializedOnce)
			{
                _refNavigationBar.NavigationLinks = GenerateNavigationCollection();
                _refNavigationBar.CreateNavigationTree();
			}
		}

		///<summary>
		/// <returns>whether the activation did take place or not!</returns>
		///</summary>
		///<param name="elementindex">this represent the element index in the ElementPropertyCollection</param>
		///<param name="bIsDisplay">if this is a display element then the navigation state and content description state will be updated, else will not</param>
		private bool DoActivateElement(int elementindex, bool bIsDisplay, bool bWizardInitializing)
		{
			// An ordinary move to the current index is a success with no work done; during
			// initialization it proceeds, so the element is activated again.
			if(!bWizardInitializing && CurrentElementIndex == elementindex)
			{
				return true;
			}

			// An index outside the list also counts as success, so callers still update the index
			// and buttons.
			if(elementindex < 0 || elementindex >= ElementPropertyCollection.Count)
			{
				return true;
			}
			// Starts true so that an element which was already activated once goes straight to
			// Activate.
			bool bActivationDidTake= true;
			//previous UserControl should deactivate if In fact there is one to deactivate
			if(CurrentElementIndex != elementindex)
			{
				//get the deactivation direction 
				_eDirection		= (elementindex > CurrentElementIndex)?ElementDeactivationDirection.Forward:ElementDeactivationDirection.Backward;
				Control ctrl;
				//if we failed to deactivate the UI control then return. Don't proceed!
				bool bDidDeactivate			= ContentHost.ControlDeactivate(out ctrl);
				// Deactivation is refused when OnElementDeactivating sets Cancel; the target is
				// then left untouched and the caller keeps the old index.
				if(!bDidDeactivate)
				{
					return false;
				}
				// The control that was shown is undocked and hidden before the target element
				// activates.
				if (ctrl != null)
				{
					ctrl.Dock	= DockStyle.None;
					ctrl.Visible= false;
				}
			}

			// Fetched with the working set, creating the element if it does not exist yet.
			IElement element				= ElementPropertyCollection[elementindex].GetIElementObject(WorkingSetAsObjectReference);
			//ONE-TIME PRE-ACTIVATION code
			if(!element.WasActivatedOnce)
			{
				// Runs only before the first successful activation; because WasActivatedOnce is
				// set only after Activate succeeds, a failed first attempt repeats the
				// pre-activation next time.
				bActivationDidTake		= element.OneTimePreActivate();
			}
			//REGULAR ExTIME Activation CODE
			if( bActivationDidTake)
			{
				// A failed pre-activation returns false here without calling Activate or raising
				// ElementActivated.
				bActivationDidTake		= element.Activate();
				if(ElementActivated != null)
				{
					ElementActivated(elementindex);
				}
			}
			else
				return bActivationDidTake;//this means pre activate did not do its job

			// The description and header text change only for display elements that activated
			// successfully.
			if(bActivationDidTake)
			{
				element.WasActivatedOnce	= true;
				if(bIsDisplay)
				{
					UpdateAreaText(ElementPropertyCollection[elementindex]);
				}
			}
			else if(OnActivationFailed != null)
			{
				OnActivationFailed(elementindex);
			}
			return bActivationDidTake;
		}
		/// <summary>
		/// Elements are built first so validators can drop some before the navigation links are
		/// made from the rest.
		/// </summary>
		private void InitializeWizardPage()
		{
			UpdateUIElements();
			InitializeNavigationBar();
			//important for this function to get called BEFORE the Activateelement call
			RetrieveLastActiveElementIndexFromConfigurationStorage();	
			if(CurrentElementIndex >= 0)
				DoActivateElement(CurrentElementIndex, true, true);
			// Recomputes the Enable and Disable state from the validators, then refreshes the
			// buttons.
			OnElementStateChanged(this);

			UpdateFrameButtons();
		}
		#endregion

		#region Element Index storage read/write methods
		/// <summary>
		/// Sets CurrentElementIndex to the stored page, or 0 when there is none.
		/// </summary>
		private void RetrieveLastActiveElementIndexFromConfigurationStorage()
		{
			// Preview mode and AlwaysShowFirstPage both start at the first element without reading
			// the store.
			if(PreviewMode || AlwaysShowFirstPage)
			{
				CurrentElementIndex = 0;
				return;
			}

			string sElement;
			// Values from the event override those set by the older setter methods.
			if (InformationRequestedForStoringStatus != null)
			{
				InfoForStoringWizardStatusEventArgs eventArgs = new InfoForStoringWizardStatusEventArgs();
				InformationRequestedForStoringStatus(this, eventArgs);
				_wizID				= eventArgs.WizardId;
				_wizStatusStore		= Path.Combine(eventArgs.WizardStatusStoragePath, eventArgs.WizardStatusStorageFileName);
			}
			// Without both a path and an id, no store can be opened, so the wizard starts at 0.
			if( string.IsNullOrEmpty(_wizStatusStore) || 
				string.IsNullOrEmpty(_wizID))
			{
				CurrentElementIndex = 0;
				return;
			}

			if(_wizStatusRW == null)
				_wizStatusRW = new WizardStatusStorage(_wizID, _wizStatusStore);

			sElement			= _wizStatusRW.GetLastActiveElementID();

			// Example: if the store holds the class name of element 2 and element 2 is Enable, the
			// index becomes 2; if element 2 is Disable or the name is not found, it becomes 0.
			foreach(WizardElementProperties prop in ElementPropertyCollection)
			{
				if(prop.ElementFullClassName == sElement && prop.ActiveElement == GlobalEnums.ActiveElementEnum.Enable)
				{
					CurrentElementIndex = ElementPropertyCollection.IndexOf(prop);
					return;
				}
			}
			CurrentElementIndex = 0;
		}

		/// <summary>
		/// Writes the class name of the element at CurrentElementIndex; it relies on the id and
		/// path set during retrieval or by the older setters and never raises the event itself.
		/// </summary>
		private void SetCurrentElementIndexInconfigurationStorage()
		{
			// Skipped in the same cases that make retrieval start at 0, so nothing is stored that
			// would be ignored.
			if(PreviewMode || AlwaysShowFirstPage || string.IsNullOrEmpty(_wizStatusStore) || string.IsNullOrEmpty(_wizID))
			{
				return;
			}

			if(_wizStatusRW == null)
				_wizStatusRW = new WizardStatusStorage(_wizID, _wizStatusStore);

			WizardElementProperties prop	= ElementPropertyCollection[CurrentElementIndex];
			_wizStatusRW.SetLastActiveElementID(prop.ElementFullClassName);
		}
		#endregion

		#region Event Registration
		/// <summary>
		/// ContentHost is always used here, so the deactivation handler is always attached; the
		/// other parts are subscribed only if they were created.
		/// </summary>
		private void RegisterEvents()
		{
			ContentHost.ControlDeactivating	+= new ControlDeactivatingEventHandler(OnElementDeactivating);
			if(_refContentHost != null	)		RegisterContentHostEvents();
			if(_refFrameControls != null)		RegisterFrameControlEvents();
			if(_refNavigationBar != null)		RegisterNavigationBarEvents();
		}
		private void RegisterContentHostEvents()
		{
			_refContentHost.HelpRequestedEvent		+= new HelpEventHandler(OnHelpRequested);
		}
		private void RegisterFrameControlEvents()
		{
			_refFrameControls.BackButtonClickEvent			+= new WizardCommandButtonsEventHandler(OnBack);
			_refFrameControls.NextButtonClickEvent			+= new WizardCommandButtonsEventHandler(OnNext);
			_refFrameControls.FinishButtonClickEvent		+= new WizardCommandButtonsCancelEventHandler(OnFinish);
			_refFrameControls.FinishLaterButtonClickEvent	+= new WizardCommandButtonsCancelEventHandler(OnFinishLater);
			_refFrameControls.CloseButtonClickEvent			+= new WizardCommandButtonsCancelEventHandler(OnClose);
			_refFrameControls.CancelButtonClickEvent		+= new WizardCommandButtonsCancelEventHandler(OnCancel);
			_refFrameControls.HelpButtonClickEvent			+= new WizardCommandButtonsEventHandler(OnHelp);
			_refFrameControls.HelpRequestedEvent			+= new HelpEventHandler(OnHelpRequested);
		}
		private void RegisterNavigationBarEvents()
		{
			_refNavigationBar.LinkClicked	+= new WizardNavigationBarEventHandler(NavigationLinkClicked);
		}
		#endregion

		#region UnRegister events
		/// <summary>
		/// Detaches handlers from the parts that exist and from the elements' state change events.
		/// </summary>
		private void UnRegisterEvents()
		{
			if(_refContentHost != null	)		UnRegisterContentHostEvents();
			if(_refFrameControls != null)		UnRegisterFrameControlEvents();
			if(_refNavigationBar != null)		UnRegisterNavigationBarEvents();
			UnRegisterElementEvents();
		}

		/// <summary>
		/// Only available elements that already have a reference are touched, so no element is
		/// created during teardown.
		/// </summary>
		private void UnRegisterElementEvents()
		{
			int		nCount			= ElementPropertyCollection.Count;
			if (nCount <= 0) 
			{
				return;
			}

			// A new delegate of the same target and method removes the earlier subscription.
			for(int i = 0; i< nCount; i++)
			{
				if(ElementPropertyCollection[i].ActiveElement != GlobalEnums.ActiveElementEnum.NotAvailable)
				{
					IElement e = ElementPropertyCollection[i].ElementReference;
					if(e != null)
					{
						if(e is IElementEvents)
						{
							((IElementEvents)e).ElementStateChanged -= new ElementStatusChange(OnElementStateChanged);
						}
					}
				}
			}
		}	
		private void UnRegisterContentHostEvents()
		{
			_refContentHost.HelpRequestedEvent		-= new HelpEventHandler(OnHelpRequested);
		}
		private void UnRegisterFrameControlEvents()
		{
			_refFrameControls.BackButtonClickEvent			-= new WizardCommandButtonsEventHandler(OnBack);
			_refFrameControls.NextButtonClickEvent			-= new WizardCommandButtonsEventHandler(OnNext);
			_refFrameControls.FinishButtonClickEvent		-= new WizardCommandButtonsCancelEventHandler(OnFinish);
			_refFrameControls.FinishLaterButtonClickEvent	-= new WizardCommandButtonsCancelEventHandler(OnFinishLater);
			_refFrameControls.CloseButtonClickEvent			-= new WizardCommandButtonsCancelEventHandler(OnClose);
			_refFrameControls.CancelButtonClickEvent		-= new WizardCommandButtonsCancelEventHandler(OnCancel);
			_refFrameControls.HelpButtonClickEvent			-= new WizardCommandButtonsEventHandler(OnHelp);
		}
		private void UnRegisterNavigationBarEvents()
		{
			_refNavigationBar.LinkClicked	-= new WizardNavigationBarEventHandler(NavigationLinkClicked);
		}
		#endregion Unregister events

		#region Helper function for processing control events
		/// <summary>
		/// True when no element after the current one is both Enable and a display element.
		/// </summary>
		private bool IsLastActivePage()
		{
			int nCount = ElementPropertyCollection.Count;
			// Example: elements A, B, C with current index 1 and C disabled; the loop finds
			// nothing, so B counts as the last page.
			for(int i = CurrentElementIndex + 1; i < nCount; i++)
			{
				if(ElementPropertyCollection[i].ActiveElement == GlobalEnums.ActiveElementEnum.Enable && ElementPropertyCollection[i].GetIElementObject().IsDisplayElement)
					return false;
			}
			return true;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// The content host raises this with the element as sender; senders that are not IElement
		/// are allowed through.
		/// </summary>
		private void OnElementDeactivating(object sender, CancelEventArgs e)
		{
			IElement elementBeingDeactivated	= sender as IElement;
			if(elementBeingDeactivated != null)
			{
				// The element receives the direction stored just before ControlDeactivate was
				// called.
				if(!elementBeingDeactivated.Deactivate(_eDirection))
				{
					if(OnDeactivationFailed != null)
					{
						OnDeactivationFailed(CurrentElementIndex);
					}
					e.Cancel = true;
				}
			}
		}
		/// <summary>
		/// Elements without a validator keep their current state, and NotAvailable elements are
		/// never brought back.
		/// </summary>
		private void OnElementStateChanged(object element)
		{
			int nCount	= ElementPropertyCollection.Count;
			for(int i	= 0; i< nCount; i ++)
			{
				if(ElementPropertyCollection[i].ActiveElement != GlobalEnums.ActiveElementEnum.NotAvailable)
				{
					object obj	= ElementPropertyCollection[i].ElementObject(WorkingSetAsObjectReference);
					if(obj is IElementValidator)
					{
						// The validator decides between Enable and Disable each time any element
						// reports a change.
						ElementPropertyCollection[i].ActiveElement = 
							(((IElementValidator)obj).ElementCanBeAccessed())?GlobalEnums.ActiveElementEnum.Enable:GlobalEnums.ActiveElementEnum.Disable;
					}
				}
			}
			// Button state depends on these flags, so it is refreshed after they change.
			UpdateFrameButtons();
		}

     
		/// <summary>
		/// Going to the previous enabled display element and
		/// setting the navigation state accordingly
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnBack(object sender, EventArgs e)
		{
			//check if object wants to do something before we proceed to back element
			if(BackClicked != null)
			{
				// A fresh CancelEventArgs lets BackClicked handlers veto the move.
				CancelEventArgs canbButtonArgs = new CancelEventArgs();
				BackClicked(sender, canbButtonArgs);
				if(canbButtonArgs.Cancel)
				{
					return;
				}
			}

			// Only the nearest earlier element that is both Enable and a display element is
			// activated; non-display elements are passed over.
			bool bShouldDisplay, bDidActivate	= true;
			// Example: at index 0 the loop never runs, bDidActivate stays true and the index stays
			// 0; if no earlier display element exists, the loop ends at -1 and the index is set to
			// 0 without activating element 0.
			int i								= (CurrentElementIndex - 1);
			for(; i >= 0; i--)
			{
				if(ElementPropertyCollection[i].ActiveElement == GlobalEnums.ActiveElementEnum.Enable)
				{
					bShouldDisplay	= ElementPropertyCollection[i].GetIElementObject(WorkingSetAsObjectReference).IsDisplayElement;
					if(bShouldDisplay)
					{
						bDidActivate	= DoActivateElement(i, bShouldDisplay, false);
						break;
					}
				}
			}
			if(bDidActivate)
			{
				// Negative loop ends are clamped to 0.
				if(i > 0)	CurrentElementIndex	= i;
				else		CurrentElementIndex	= 0;

				UpdateFrameButtons();
			}
		}
		/// <summary>
		/// Unlike OnBack, enabled non-display elements on the way are activated too.
		/// </summary>
		private void OnNext(object sender, EventArgs e)
		{
			if(NextClicked != null)
			{
				CancelEventArgs canbButtonArgs = new CancelEventArgs();
				NextClicked(sender, canbButtonArgs);
				if(canbButtonArgs.Cancel)
				{
					return;
				}
			}

			// Example: elements P0 display, P1 non-display enabled, P2 display, current 0; P1 is
			// activated without a text update, then P2, and the index becomes 2.
			int nCount						= ElementPropertyCollection.Count;
			bool bShouldDisplay, bDidActivate	= true;
			int i							= (CurrentElementIndex + 1);
			for(; i < nCount; i++)
			{
				if(ElementPropertyCollection[i].ActiveElement == GlobalEnums.ActiveElementEnum.Enable)
				{
					bShouldDisplay		= ElementPropertyCollection[i].GetIElementObject(WorkingSetAsObjectReference).IsDisplayElement;
					// bDidActivate is overwritten on each call, so only the last activation
					// decides whether the index moves.
					bDidActivate		= DoActivateElement(i, bShouldDisplay, false);
					if(bShouldDisplay) break;
				}
			}
			//activate the next element 
			if(bDidActivate)
			{
				// When no later display element exists, the loop ends at Count and the index is
				// clamped to the last element.
				if( i < ElementPropertyCollection.Count)	
					CurrentElementIndex = i;
				else	
					CurrentElementIndex = ElementPropertyCollection.Count - 1;
                
				UpdateFrameButtons();
			}
		}

		
		/// <summary>
		/// This function deactivates the current element, raises the finish event
		/// and closes down the window
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnFinish(object sender, CancelEventArgs e)
		{
			// Set before deactivating so the element receives FinalDeactivation.
			_eDirection					= ElementDeactivationDirection.FinalDeactivation;
			Control ctrl;
			// If the shown control refuses, Cancel is set and FinishClicked and CloseParent are
			// not raised.
			bool deactivatedSuccessfully= ContentHost.ControlDeactivate(out ctrl);
			if( deactivatedSuccessfully)
			{
				if(FinishClicked != null)
				{
					FinishClicked(sender, e);
				}
				// The status is saved only when nothing cancelled and there was a control to
				// deactivate.
				if(!e.Cancel && ctrl != null)
				{
					SetCurrentElementIndexInconfigurationStorage();
					ctrl.Visible		= false;
				}
				// CloseParent is raised even when FinishClicked set Cancel, with the same
				// arguments.
				if(CloseParent != null)
				{
					CloseParent(sender, e);
				}
			}
			else
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Same sequence as OnFinish, raising FinishLaterClicked instead.
		/// </summary>
		private void OnFinishLater(object sender, CancelEventArgs e)
		{
			_eDirection					= ElementDeactivationDirection.FinalDeactivation;
			Control ctrl;
			bool deactivatedSuccessfully= ContentHost.ControlDeactivate(out ctrl);
			if( deactivatedSuccessfully)
			{
				if(FinishLaterClicked != null)
				{
					FinishLaterClicked(sender, e);
				}
				if(!e.Cancel && ctrl != null)
				{
					SetCurrentElementIndexInconfigurationStorage();
					ctrl.Visible		= false;
				}
				if(CloseParent != null)
				{
					CloseParent(sender, e);
				}
			}
			else
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Cancel handlers run before any deactivation, unlike Finish and Close.
		/// </summary>
		private void OnCancel(object sender, CancelEventArgs e)
		{
			// The direction is stored before CancelClicked so it is already set when deactivation
			// happens below.
			_eDirection			= ElementDeactivationDirection.FinalDeactivation;
			if(CancelClicked != null)
			{
				CancelClicked(sender, e);
			}
			
			// A refused deactivation only skips the status save; CloseParent is still raised.
			if(!e.Cancel )
			{
				Control ctrl;
				bool deactivatedSuccessfully = ContentHost.ControlDeactivate(out ctrl);
				// Hiding the control and saving the status require both a successful deactivation
				// and a control to act on.
				if( deactivatedSuccessfully && ctrl != null)
				{
					SetCurrentElementIndexInconfigurationStorage();
					ctrl.Visible		= false;
				}

				if(CloseParent != null)
				{
					CloseParent(sender, e);
				}
			}
		}

		/// <summary>
		/// Unlike OnFinish, a refused deactivation leaves e.Cancel unchanged and raises nothing.
		/// </summary>
		private void OnClose(object sender, CancelEventArgs e)
		{
			_eDirection			= ElementDeactivationDirection.FinalDeactivation;
			Control ctrl;
			bool deactivatedSuccessfully= ContentHost.ControlDeactivate(out ctrl);
			// Same sequence as Finish when the control deactivates: the client event, then the
			// status save if not cancelled, then CloseParent.
			if( deactivatedSuccessfully)
			{
				if(CloseClicked != null)
				{
					CloseClicked(sender, e);
				}
				if(!e.Cancel && ctrl != null)
				{
					SetCurrentElementIndexInconfigurationStorage();
					ctrl.Visible		= false;
				}
				if(CloseParent != null)
				{
					CloseParent(sender, e);
				}
			}
		}

		/// <summary>
		/// Forwards Help button clicks to HelpClicked.
		/// </summary>
		private	void OnHelp(object sender, EventArgs e)
		{
			if(HelpClicked != null)
			{
				HelpClicked(sender, e);
			}
		}
		/// <summary>
		/// Forwards help requests with their HelpEventArgs through the same HelpClicked event.
		/// </summary>
		private void OnHelpRequested(object sender, HelpEventArgs e)
		{
			if(HelpClicked != null)
			{
				HelpClicked(sender, e);
			}
		}
		private void NavigationLinkClicked(int nLinkIndex)
		{
            // Focus moves to the button frame, off the content area, before the page is switched.
            if(_refFrameControls != null)
            {
                _refFrameControls.Focus();
                _refFrameControls.Select();
            }
			// Negative link indices are ignored.
			if(nLinkIndex >= 0)
			{
				// Converts the link position to an element index, since links exist only for
				// display elements.
				int		elementIndex	= InterpretedWizardElementIndex(nLinkIndex);
				if(DoActivateElement(elementIndex, true, false))
				{
					CurrentElementIndex	= elementIndex;
					UpdateFrameButtons();
				}
			}
		}
		#endregion

		#region Helping Functions
		/// <summary>
		/// Finds the element whose link object is the same instance as the clicked link.
		/// </summary>
		private int InterpretedWizardElementIndex(int navElementIndex)
		{
			// Example: with links for elements 0 and 2 only, link 1 maps to element 2.
			NavigationLink navToSearch	= _refNavigationBar.NavigationLinks[navElementIndex];
			int nCount					= ElementPropertyCollection.Count;
			for(int i= 0; i < nCount; i++)
			{
				WizardElementProperties prop = ElementPropertyCollection[i];
				if(prop.NavigationLinkObject == navToSearch)
				{
					return i;
				}
			}
			// No match falls back to element 0.
			return 0;
		}
		/// <summary>
		/// Reverse of InterpretedWizardElementIndex; IndexOf gives -1 for an element that has no
		/// link in the bar.
		/// </summary>
		private int InterpretedLinkIndex(int elementIndex)
		{
			NavigationLink linkToSearch = ElementPropertyCollection[elementIndex].NavigationLinkObject;
			// Needs a navigation bar, so the caller checks that one exists first.
			int nLink = _refNavigationBar.NavigationLinks.IndexOf(linkToSearch);
			return nLink;		
		}
		#endregion
		#region Disposal Code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Everything below runs only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				// Handlers are detached before the parts they are attached to are disposed.
				UnRegisterEvents();

				// Parts are disposed only when a host was assigned; the host itself is disposed
				// last through a UserControl cast.
				if(this._wizardHost != null)
				{
					ApplicationHeader.Dispose();
					ContentHost.Dispose();
					ContentDescription.Dispose();
					
					if(_refNavigationBar != null)
					{
						// The layout image is disposed together with the navigation bar because
						// InitializeLayoutAreas assigns both at the same time.
						_refLayoutImage.Dispose();
						_refNavigationBar.Dispose();
					}
					if(_refFrameControls != null)
					{
						_refFrameControls.Dispose();
					}
					(_wizardHost as System.Windows.Forms.UserControl).Dispose();
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Creates the container that Dispose later disposes.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
        #endregion

		#region ISupportInitialize Members	
		/// <summary>
		/// Nothing is needed at the start of designer initialization.
		/// </summary>
		public void BeginInit()
		{
		}

		/// <summary>
		/// Designer-generated code calls EndInit after setting all properties, so initialization
		/// sees the final designer values.
		/// </summary>
		public void EndInit()
		{
			// Skipped in the designer and when the client has chosen to call InitializeElements
			// itself.
			if(!DesignMode && !DelayInitialization)
			{
				InitializeElements();
			}
		}
		#endregion
	}
}
