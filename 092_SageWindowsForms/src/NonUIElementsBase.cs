using System;

using Sage.AOF;

namespace Sage.Windows.Forms
{
	/// <summary>
	/// Base class for elements that have no visual representation.
	/// </summary>
	public abstract class NonUIElementsBase : IElement, System.IDisposable, IElementValidator
	{
		/// <summary>
		/// The working set reference is stored as given, including null; WorkingSetReference then
		/// returns null when it is not a Sage.AOF.WorkingSet.
		/// </summary>
		public NonUIElementsBase(object objReference)
		{
			this.WorkingSetReferenceAsObject = objReference;
		}

		#region IElement Members
		/// <summary>
		/// Shares its name with the visual base but backs WorkingSetReferenceAsObject, the data
		/// passed between elements.
		/// </summary>
		private object _objConfigStoreRef;

		public bool IsDisplayElement
		{
			get
			{
				// Lets callers tell this element apart from UIElementsBase without a type check.
				return false;
			}
		}

		private bool _bWasActivated = false;
		public bool WasActivatedOnce
		{
			get
			{
				return _bWasActivated;
			}
			set
			{
				_bWasActivated = value;
			}
		}
		/// <summary>
		/// Always reports false and ignores writes, so a non-visual element never counts as having
		/// unsaved changes.
		/// </summary>
		public bool IsDirty
		{
			get
			{				
				return false;
			}
			set
			{
			}
		}


		/// <summary>
		/// The public lifecycle methods are non-virtual and forward to the virtual On* hooks, so
		/// subclasses override the hooks, not these.
		/// </summary>
		public bool OneTimeInitialization() 
		{
			return OnOneTimeInitialization();
		}
		public bool OneTimePreActivate()
		{
			return OnOneTimePreActivate();
		}

		public bool Activate() 
		{
			return OnElementActivate();
		}
		public bool Deactivate(ElementDeactivationDirection eDirection) 
		{
			return OnElementDeactivate(eDirection);
		}
		public bool FinalDeactivate()
		{
			return OnElementFinalDeactivate();
		}
		/// <summary>
		/// Always null and ignores writes, unlike the visual base, which defaults to an empty
		/// string.
		/// </summary>
		public string Description
		{
			get
			{
				return null;
			}
			set
			{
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

		/// <summary>
		/// Called when the element is activated
		/// </summary>
		/// <returns>true if the element was successfully activated, false otherwise</returns>
		public virtual bool OnElementActivate()
		{
			return true;
		}
		/// <summary>
		/// This method is called when the element is deactivated.
		/// </summary>
		/// <param name="eDirection">Direction the element is being deactivated from</param>
		/// <returns>true if the deactivate occured successfully, false otherwise</returns>
		public virtual bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			return true;
		}
		/// <summary>
		/// This method is called after the element was successfully deactivated on the final pass
		/// </summary>
		/// <returns>true if it was successfully final deactivated, false otherwise</returns>
		public virtual bool OnElementFinalDeactivate()
		{
			return true;
		}

		/// <summary>
		/// Occurs once per lifetime of this element
		/// </summary>
		/// <returns>true if we are ok, false if we need to bail out of this element and move on</returns>
		public virtual bool OnOneTimeInitialization()
		{
			return true;			
		}
		
		/// <summary>
		/// Occurs once before the first activate of this element
		/// </summary>
		/// <returns>true if we are ok, false if we need to bail out of this element and move on</returns>
		public virtual bool OnOneTimePreActivate()
		{			
			return true;
		}
		
		/// <summary>
		/// This returns a reference to the current configuration store
		/// which is passed back and forth between elements as they are activated and
		/// deactivated.
		/// </summary>
		/// <returns>The current configuration store reference as a working set, or null</returns>
		public virtual Sage.AOF.WorkingSet WorkingSetReference()
		{
			return this.WorkingSetReferenceAsObject as Sage.AOF.WorkingSet;
		}
		#endregion

		/// <summary>
		/// Called to dispose of the element.
		/// </summary>
		public virtual void Dispose()
		{
		}


		#region IElementValidator Members

		/// <summary>
		/// Override to hide the element entirely; ElementAllowedToExist forwards here.
		/// </summary>
		public virtual bool IsElementAllowedToExist()
		{
			return true;
		}

		/// <summary>
		/// Override to block access while still letting the element exist; ElementCanBeAccessed
		/// forwards here.
		/// </summary>
		public virtual bool IsElementAccessible()
		{
			return true;
		}

		/// <summary>
		/// Non-virtual wrappers satisfy IElementValidator while keeping the virtual Is* methods as
		/// the override points.
		/// </summary>
		public bool ElementAllowedToExist()
		{
			return IsElementAllowedToExist();
		}

		public bool ElementCanBeAccessed()
		{
			return IsElementAccessible();
		}
		#endregion
	}
}
