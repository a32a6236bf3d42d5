using System;

namespace Sage.Windows.Forms.Controls.WizardComponent
{
	#region Event Delegates

	/// <summary>
	/// Event delegate for a navigation bar changing
	/// </summary>
	public delegate void NavigationBarEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Event delegate for the WizardCommandButtons toggling
	/// </summary>
	public delegate void WizardCommandButtonsEventHandler(object sender, EventArgs e);
	
	public delegate void WizardCommandButtonsCancelEventHandler(object sender, System.ComponentModel.CancelEventArgs e);

	/// <summary>
	/// Event delegate for the "X" command.
	/// </summary>
	/// 
	public delegate void ElementActivatedEventHandler(int nElementIndex);
	public delegate void ElementActivationFailedEventHandler(int elementIndex);
	public delegate void ElementDeactivationFailedEventHandler(int elementIndex);

	/// <summary>
	/// Event delegate for the framecontrols X,next and 
	/// back buttons.
	/// </summary>
	public delegate void FrameControlsEventHandler(object sender, EventArgs e);


	/// <summary>
	/// Delegate for our navigation bar and navigation tree headers.
	public delegate void WizardNavigationBarEventHandler(int nNewLinkIndex);	

	/// <summary>
	/// Delegate for support to force update of controls
	/// </summary>
	public delegate void FrameControlsUpdateEventHandler();

	/// <summary>
	/// Event delegate for framecontrols preclick validation.
	/// </summary>
	public delegate void FrameControlsCancelEventHandler(object sender, System.ComponentModel.CancelEventArgs e);

	/// <summary>
	/// Pre-Activation event for the wizard element.
	/// </summary>
	public delegate void ControlDeactivatingEventHandler (object sender,
			System.ComponentModel.CancelEventArgs e);

	/// <summary>
	/// Deailed event for a NavigationLinkObject available elsewhere in this namespace. Identfies an update condition of the LinkEnabled property
	/// </summary>
	public delegate void NavigationLinkStatusEventHandler(object sender);

	/// <summary>
	/// Deailed event for a NavigationLinkObject available elsewhere in this namespace. Identfies an update condition of the LinkText property
	/// </summary>
	public delegate void NavigationLinkTextChangedEventHandler(object sender);
	#endregion
}
