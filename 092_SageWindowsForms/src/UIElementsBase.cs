using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Sage.Windows.Forms
{
	/// <summary>
	/// The base class of all visual elements.  For a visual element to be part of the
	/// element manager, IElement must be inherited from by this class or a
	/// super class.
	/// </summary>
	public class UIElementsBase : System.Windows.Forms.UserControl, IElement, IElementValidator, IElementEvents
	{
		#region IElement Members
		private object _objConfigStoreRef;
		/// <summary>
		/// Unlike the non-visual base, dirty state is stored, so subclasses should set it when the
		/// user edits.
		/// </summary>
		private bool _bDirty = false;
		private bool _bWasActivatedOnce = false;

		/// <summary>
		/// Returns true this IS a display element
		/// </summary>
		public bool IsDisplayElement
		{
			get
			{
				return true;
			}
		}

		public bool WasActivatedOnce
		{
			get
			{
				return _bWasActivatedOnce;
			}
			set
			{
				_bWasActivatedOnce = value;
			}
		}
		public bool IsDirty
		{
			get
			{
				return _bDirty;
			}
			set
			{
				_bDirty = value;
			}
		}

		public bool Activate() 
		{
			return OnElementActivate();
		}
		public bool OneTimeInitialization() 
		{
			return OnOneTimeInitialization();
		}
		public bool OneTimePreActivate()
		{
			return OnOneTimePreActivate();
		}
		public bool Deactivate(ElementDeactivationDirection eDirection) 
		{
			return OnElementDeactivate( eDirection );
		}
		public bool FinalDeactivate()
		{
			return OnElementFinalDeactivate();
		}
		/// <summary>
		/// Starts empty rather than null so callers can use it without a null check.
		/// </summary>
		private string _sDescription = "";
		public string Description
		{
			get
			{
				return _sDescription;
			}
			set
			{
				_sDescription = value;
			}
		}
		public object WorkingSetReferenceAsObject
		{
			get
			{
				return _objConfigStoreRef;
			}
			set
			{
				_objConfigStoreRef = value;
			}
		}


		public virtual bool OnElementActivate()
		{			
			// Activation makes the control visible; an override that skips the base call must show
			// the control itself.
			this.Visible = true;
			return true;
		}
		public virtual bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{			
			return true;
		}
		public virtual bool OnElementFinalDeactivate()
		{			
			return true;
		}
		public virtual bool OnOneTimeInitialization()
		{
			return true;			
		}

		public virtual bool OnOneTimePreActivate()
		{			
			return true;
		}
		public virtual Sage.AOF.WorkingSet WorkingSetReference()
		{
			return this.WorkingSetReferenceAsObject as Sage.AOF.WorkingSet;
		}
		#endregion


		/// <summary>
		/// Unregisters the event handlers before disposing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Handlers are removed before the control is torn down, so a visibility change raised
			// during disposal no longer reaches OnVisibleChanged.
			UnRegisterEvents();
			base.Dispose( disposing );
		}
		
		public UIElementsBase()
		{			
		}
		public UIElementsBase(object objReference)
		{
			this.WorkingSetReferenceAsObject = objReference;
		} 

		/// <summary>
		/// This method is called to register all of this objects delegates.
		/// </summary>
		protected virtual void RegisterEvents() 
		{
			// Only subclasses call this; nothing in this base calls it, so OnVisibleChanged fires
			// only after a subclass registers.
			VisibleChanged += new EventHandler( UIElementsBase_OnVisibleChanged );
		}
		/// <summary>
		/// This method is called to un register all of this objects delegates
		/// </summary>
		protected virtual void UnRegisterEvents()
		{
			// Removing with a new delegate works because delegates to the same target and method
			// compare equal; removing when not registered is harmless.
			VisibleChanged -= new EventHandler( UIElementsBase_OnVisibleChanged );
		}
		/// <summary>
		/// Override point for visibility changes, with no event arguments passed.
		/// </summary>
		protected virtual void OnVisibleChanged()
		{}
		private void UIElementsBase_OnVisibleChanged(object sender, EventArgs e)
		{
			OnVisibleChanged();
		}  

		#region IElementValidator Members

		public virtual bool IsElementAllowedToExist()
		{
			return true;
		}

		public virtual bool IsElementAccessible()
		{
			return true;
		}

		public bool ElementAllowedToExist()
		{
			return IsElementAllowedToExist();
		}

		public bool ElementCanBeAccessed()
		{
			return IsElementAccessible();
		}

		#endregion

		#region IElementEvents Members

		public event ElementStatusChange ElementStateChanged;

		public void FireElementStateChanged()
		{
			// The null check skips raising when nobody is subscribed.
			if ( ElementStateChanged != null )
			{
				ElementStateChanged( this );
			}
		}

		#endregion
	}
}
