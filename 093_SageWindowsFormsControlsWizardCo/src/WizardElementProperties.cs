namespace Sage.Windows.Forms.Controls.WizardComponent
{
	using System;
	using System.ComponentModel;
	using System.IO;
	using System.Windows.Forms;
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using System.Reflection;
	using Sage.Activation;
	using Sage.Configuration;

	/// <summary>
	/// Summary description for WizardElementProperties.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class WizardElementProperties	: Component
	{
		private object _objElement;
		private NavigationLink _objNavigationLinks;

		private string _sTitle = "";
		private string _sDescription = "";
		private GlobalEnums.ActiveElementEnum _eActiveElement = GlobalEnums.ActiveElementEnum.Enable;

		private string _sElementClass = "";
		private string _sAssemblyName = "";
		private string _sPerElementAppTitle = "";
		private string _sCodeBase = "";

		private const string WIZ_ELEMENT_CATEGORY			= "Wizard Element Properties";

		/// <summary>
		/// initializes an instance
		/// </summary>
		public WizardElementProperties()
		{
		}

		
		// Public Properties
		/// <summary>
		/// gets/ sets the level for the element i.e. whether the navigation element will show up 
		/// in the main navigation bar or under another navigation link
		/// </summary>
		[Description("Navigation level of the element. True if SubLevel Element, false if Main level Element. ParentLinkText property should be specified is true."), Category(WIZ_ELEMENT_CATEGORY), RefreshProperties(RefreshProperties.All)]
		public bool SubLevelElement
		{
			get{return NavigationLinkObject.SubLevelElement;}
			set{NavigationLinkObject.SubLevelElement = value;}
		}

        /// <summary>
        /// gets/ sets the title for the content area
        /// </summary>
        [Description("Title of the Content area. Not required if the Element is non UI and will be ignored"), Category(WIZ_ELEMENT_CATEGORY), RefreshProperties(RefreshProperties.All)]
        public string ElementTitle
        {
            get{return _sTitle;}
            set{_sTitle = value;}
        }

        /// <summary>
        /// gets/ sets the description for the content area
        /// </summary>
        [Browsable(false)]
        public string ElementDescription
        {
            get { return _sDescription; }
            set { _sDescription = value; }
        }
		
        /// <summary>
        /// gets/ sets navigation link text for parent level
        /// </summary>
        [Description("Navigation text to display for parent navigation level. Ignored if Navigation level is the main level"), Category(WIZ_ELEMENT_CATEGORY), RefreshProperties(RefreshProperties.All)]
        public string ParentLinkText
        {
            get{return NavigationLinkObject.ParentLinkText;}
            set{NavigationLinkObject.ParentLinkText = value;}
        }

        /// <summary>
        /// gets/ sets the navigation link text for the element
        /// </summary>
        [Description("Navigation text to display for current element."), Category(WIZ_ELEMENT_CATEGORY), RefreshProperties(RefreshProperties.All)]
        public string LinkText
        {
            get{return NavigationLinkObject.LinkText;}
            set
            {
                NavigationLinkObject.LinkText = value;
                // An empty parent link text defaults to this link text, so setting LinkText first
                // fills both.
                if(NavigationLinkObject.ParentLinkText.Trim().Length == 0)
                {
                    NavigationLinkObject.ParentLinkText = value;
                }
            }
        }

        /// <summary>
        /// gets/ sets fully qualified class name i.e. namespace+class name
        /// </summary>
        [Description("Full name of the class( Namespace + Class name ). Value for this property is required"), Category(WIZ_ELEMENT_CATEGORY), RefreshProperties(RefreshProperties.All)]
        public string ElementFullClassName
        {
            get{return _sElementClass;}
            set{_sElementClass = value;}
        }

        /// <summary>
        /// gets/ sets assembly name 
        /// </summary>
        [Description("Name of the assembly with extension and without the path, Value for this property is required"), Category(WIZ_ELEMENT_CATEGORY), RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(UITypeEditor))]
        public string AssemblyName
        {
            get{return _sAssemblyName;}
            // Only the file name is kept; a full path picked in the editor is stripped, and the
            // folder belongs in CodeBase.
            set{_sAssemblyName = System.IO.Path.GetFileName(value);}
        }

        /// <summary>
        /// gets/ sets codebase
        /// </summary>
        [Description("Path of the assembly, Value for this property is required"), Category(WIZ_ELEMENT_CATEGORY), RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(UITypeEditor))]
        public string CodeBase
        {
            get{return _sCodeBase;}
            set{_sCodeBase = value;}
        }

        /// <summary>
        /// gets/ sets enable flag
        /// </summary>
        [Browsable(false)]
		public GlobalEnums.ActiveElementEnum ActiveElement
		{
			get{return _eActiveElement;}
			set
			{
				_eActiveElement = value;
				// NotAvailable leaves the link's enabled state unchanged; only Enable and the
				// other values update it.
				if(value != GlobalEnums.ActiveElementEnum.NotAvailable)
				{
					NavigationLinkObject.LinkEnabled = (value == GlobalEnums.ActiveElementEnum.Enable) ? true: false;
				}
			}
		}

		/// <summary>
		/// gets NavigationLink object
		/// </summary>
		[Browsable(false)]
		public NavigationLink NavigationLinkObject
		{
			get
			{
				if(_objNavigationLinks == null)
				{
					_objNavigationLinks = new NavigationLink();
				}
				return _objNavigationLinks;
			}
		}
		
		/// <summary>
		/// gets IElement object of the helper class
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IElement ElementReference
		{
			get
			{
				// Stays null until ElementObject has created the element.
				if(_objElement != null)
				{
					return (IElement) _objElement;
				}
				return null;
			}
		}

		/// <summary>
		/// creates the wizard element object based initializes ajob for the object
		/// </summary>
		/// <param name="objWorkingSet">working set for the element</param>
		/// <returns>object creted</returns>
		public object ElementObject(object objWorkingSet)
		{
			// The element is created once; later calls return the cached instance and ignore the
			// new working set.
			if(_objElement == null)
			{
				_objElement = CreateElementObject(objWorkingSet);

				if(_objElement != null)
				{
					// A description the element supplies itself wins; otherwise the designer-set
					// description is pushed into it.
					if((((IElement)_objElement).Description != null) && (((IElement)_objElement).Description.Length > 0))
					{
						ElementDescription = ((IElement)_objElement).Description;
					}
					else
					{
						((IElement)_objElement).Description = ElementDescription;
					}
				}

			}
			return _objElement;
		}

		/// <summary>
		/// creates the wizard element object without initialising the Working Set for the object
		/// </summary>
		/// <returns>object created</returns>
		public object ElementObject()
		{
			// Passing null makes the first call fix a null working set for the cached element.
			return ElementObject(null);
		}

		
		/// <summary>
		/// returns the element in Wizard IElement interface
		/// </summary>
		/// <param name="objWorkingSet">working set for the element</param>
		/// <returns>IElement object </returns>
		public IElement GetIElementObject(object objWorkingSet)
		{
			return (IElement) ElementObject(objWorkingSet);
		}
		
		/// <summary>
		/// returns the element in Wizard IElement interface without initialising the Working Set 
		/// for the object
		/// </summary>
		/// <returns>IElement object</returns>
		public IElement GetIElementObject()
		{
			return (IElement)ElementObject();
		}

		/// <summary>
		/// get title for the elemnt
		/// </summary>
		/// <returns>title for the element</returns>
		public string GetPerElementApplicationTitle()
		{
			return _sPerElementAppTitle;
		}

		/// <summary>
		/// determines whether this element is customises the application title for settup
		/// </summary>
		/// <returns>flag</returns>
		public bool IsPerElementApplicationTitle()
		{
			return (_sPerElementAppTitle.Length > 0);
		}

		/// <summary>
		/// sets title 
		/// </summary>
		/// <param name="sPerElemAppTitle">title for the element</param>
		public void SetPerElementApplicationTitle(string sPerElemAppTitle)
		{
			_sPerElementAppTitle = sPerElemAppTitle;
		}

		// Private Methods

		/// <summary>
		/// creates element object based on the type properties
		/// </summary>
		/// <param name="objWorkingSet">working set to be passed to the element</param>
		/// <returns>element object</returns>
		private object CreateElementObject(object objWorkingSet)
		{
			object objElem = null;
			// With no CodeBase the assembly is first loaded by name alone, then from the shared
			// path as a fallback.
			if(CodeBase == null || CodeBase.Length <= 0)
			{
				try
				{
					objElem = TypeFactory.CreateDotNetComponent(AssemblyName, 
						ElementFullClassName, 
						new object[]{objWorkingSet});
				}
				catch(Exception ex)
				{
					// On fallback success CodeBase is set to this path, so it then appears in the
					// property and is used on any later creation.
					string tsPath = "tsPath://Shared/";
					try
					{
						objElem = TypeFactory.CreateDotNetComponent(AssemblyName,
							ElementFullClassName,
							PathRegistrar.ResolveUrl(tsPath),
							new object[]{objWorkingSet});

						if(objElem != null)
							CodeBase = tsPath;
					}
					catch
					{
						// The first failure's message is shown, not the fallback's; the caller
						// receives null and no exception.
						MessageBox.Show(ex.Message);
						return null;
					}
				}

			}
			else
			{
				try
				{
					objElem = TypeFactory.CreateDotNetComponent(AssemblyName, 
					ElementFullClassName,
					PathRegistrar.ResolveUrl(CodeBase),
					new object[] {objWorkingSet});
				}
				catch(Exception ex)
				{
					// Load or construction errors are shown to the user and reported as a null
					// element.
					MessageBox.Show(ex.Message);
					return null;
				}
			}
			return objElem;
		}
	}
}
