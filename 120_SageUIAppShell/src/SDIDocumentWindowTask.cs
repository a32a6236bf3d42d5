namespace Sage.UI.AppShell
{
	using System;
	using System.Xml;
	using System.Drawing;
	using System.IO;

	using Sage.UI.WindowsAPI;
	using Sage.Configuration;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Adds functionality to base class SDIWindowTask to handle working with documents.  
	/// </summary>
	[ComVisible(false)]
	#region Class
	public class SDIDocumentWindowTask : SDIWindowTask, IDocumentBasedTask, ISettings
	{
		#region Properties

		// Property Document (The document the window should try to display when the window 
		//	is launched)
		public string Document
		{
			get 
			{ 
				// The getter returns the resolved form while the setter stores the raw value, so
				// reading back a value just set may not return the same string.
				return ResolveDocument();
			}
			set
			{
				// Null and empty both throw ArgumentNullException here, so the length-zero check
				// below is never what rejects an empty value.
				if (value == null || value.Length == 0)
				{
					string message = String.Format(Strings.EmptyOrNullStringFormat, 
						DocumentAttributeName);
					throw new ArgumentNullException(DocumentAttributeName, 
						message);
				}

				// Up to 2000 characters are accepted; a 2001-character value throws
				// ArgumentOutOfRangeException.
				if ((value.Length == 0) || (value.Length > MAX_DOCUMENT_LENGTH))
				{
                    string message = string.Format(Strings.InvalidStringMaximumLengthFormat,
                        DocumentAttributeName, MAX_DOCUMENT_LENGTH); 
					throw new ArgumentOutOfRangeException("value", 
						MAX_DOCUMENT_LENGTH, message);
				}

				_document = value;
			}
		}
		#endregion

		/// <summary>
		/// Resolves the document string, replacing a URL string with a URI string
		/// if the document string is indeed a URL.
		/// </summary>
		/// <returns>Document, resolved</returns>
		protected virtual string ResolveDocument()
		{
			string resolved = _document;
			// Null and empty documents are returned as they are, without resolving.
			if ( resolved != null && resolved.Length > 0 ) {
				resolved = PathRegistrar.ResolveUrl(resolved);
			}
			return resolved;
		}

		#region Variables
		protected string _document = null;

		/// <summary>
		/// Public static and not readonly, so changing it affects the limit for every instance.
		/// </summary>
		public static int MAX_DOCUMENT_LENGTH = 2000;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the SDIDocumentWindowTask class.
		/// </summary>
		public SDIDocumentWindowTask() : base()
		{
			// Virtual call from the constructor: an override runs before the derived class's own
			// constructor body has executed.
			InitializeDefaultWindowType();
		}

        protected virtual void InitializeDefaultWindowType()
        {
            _contentWindowAssembly = "tsShellTasks";
            _contentWindowType = "Sage.UI.AppShell.ProxyWebBrowserContentWindow";
        }
		#endregion //Constructors

		#region Properties

		// Property LongName 
		public override string LongName
		{
			get { return base.GetCustomName(_longName, "TASKITEM"); }
			set  
			{ 
				Sage.Diagnostics.ArgumentValidator.ValidateNonEmptyString(value, "LongName", GetType().Name);
				_longName = value; 
			}
		}

		// Property ShortName 
		public override string ShortName
		{
			get { return base.GetCustomName(_shortName, "TASKITEM"); }
			set  
			{ 
				Sage.Diagnostics.ArgumentValidator.ValidateNonEmptyString(value, "ShortName", GetType().Name);
				_shortName = value; 
			}
		}
		#endregion //Properties

		#region Methods

		/// <summary>
		/// Initializes the task with the given document, creating and initializing its
		/// content window and setting the task's icon from the document.
		/// </summary>
		/// <param name="appShell">The application shell hosting the task.</param>
		/// <param name="document">The document the window should display.</param>
		public void Initialize(IAppShell appShell, string document)
		{
			// Order matters: the document must be set before the content window is created and
			// initialized, because the window receives Document as its argument.
			Document = document;
			Initialize(appShell);
			IContentWindow window = CreateContentWindow();
			InitializeContentWindow(window);
			SetDefaultIcon();
		}

		protected override string GetTypeDescription()
		{
			return String.Format("{0}: {1}", DocumentAttributeName, Document);
		}

		protected override void LoadFromXml(XmlNode taskNode)
		{
			// The document is read before the base load because the base load creates and
			// initializes the content window, which is given Document.
			SetDocument(taskNode);
			base.LoadFromXml(taskNode);
		}

		protected override void InitializeContentWindow(IContentWindow window)
		{
			if (window != null)
			{
				// The window is initialized with the document, not through the base
				// Initialize(appshell), so it opens on that document.
				window.InitializeWithArguments(_appshell, Document);
				_contentWindow = window;
			}
			else
			{
				string message = Strings.AttemptingToInitializeNullContentWindow;
				throw new InvalidOperationException(message);
			}
		}

		protected override void WriteTaskInfoAttributes(XmlDocument taskDocument, XmlElement taskInfoElement)
		{
			base.WriteTaskInfoAttributes(taskDocument, taskInfoElement);
			taskInfoElement.Attributes.Append(this.GetDocumentAttribute(taskDocument));
		}

		protected void SetDocument(XmlNode taskNode)
		{
			if (taskNode.Attributes.GetNamedItem(this.DocumentAttributeName) == null)
			{
				string message = String.Format(Strings.AttemptingToLoadXmlTaskDefinitionWithNoAttributeFormat,
					DocumentAttributeName);
				// A missing document attribute stops the whole load before any content window is
				// created.
				throw new ArgumentException(message, "taskDescription");
			}

			// Assigned straight to the field, which skips the setter's empty and length checks, so
			// a loaded document may be empty or over the limit.
			_document = taskNode.Attributes.GetNamedItem(DocumentAttributeName).Value;
		}

        protected virtual string DocumentAttributeName
        {
            get {return "Document";}
        }

		/// <summary>
		/// Sets the icon of the task to that of the file using the Shell's SHGetFileInfo method.
		/// </summary>
		protected virtual void SetDefaultIcon()
		{
			// Get the icon from the document source.
			Icon smallIcon = null;
			Icon largeIcon = null;

			try 
			{
				// Only local files that exist get an icon; URLs and missing files leave the icon
				// index unchanged.
				if (Document != null && File.Exists(Document))
				{
					smallIcon = Shell32.GetShellSmallIcon(Document);
					largeIcon = Shell32.GetShellLargeIcon(Document);
					// The file name without extension is the image manager key, so two documents
					// with the same name share one icon entry.
					string name = Path.GetFileNameWithoutExtension(Document);

					if (smallIcon != null && largeIcon != null)
					{
						// Add the icon to the image manager by name and icon handle.
						// the image manager keeps a list of all the icons already 
						// added so that the name can be used to gain the index.
						_iconIndex = _appshell.ImageManager.AddIconsToImageList(name, 
							smallIcon.Handle, largeIcon.Handle);
					}
					else if (smallIcon != null)
					{
						// Add the icon to the image manager by name and icon handle.
						// the image manager keeps a list of all the icons already 
						// added so that the name can be used to gain the index.
						_iconIndex = _appshell.ImageManager.AddIconToImageList(name, 
							smallIcon.Handle);
					}
					else if (largeIcon != null)
					{
						// Add the icon to the image manager by name and icon handle.
						// the image manager keeps a list of all the icons already 
						// added so that the name can be used to gain the index.
						_iconIndex = _appshell.ImageManager.AddIconToImageList(name, 
							largeIcon.Handle);
					}
				}
			}
			catch (Exception) 
			{
			}
			finally
			{
			  // Dispose of the Icon only.
				if (smallIcon != null)
				{
					// The icons are disposed after their handles are added, so the image manager
					// must copy the icons rather than keep these handles.
					smallIcon.Dispose();
					smallIcon = null;
				}

				if (largeIcon != null)
				{
					largeIcon.Dispose();
					largeIcon = null;
				}
			}
		}

		protected XmlAttribute GetDocumentAttribute(XmlDocument taskDocument)
		{
			XmlAttribute attribute = taskDocument.CreateAttribute(DocumentAttributeName);
			// Saved from the raw field as a registered path; the getter's resolved form is not
			// what gets written.
			attribute.Value = PathRegistrar.RegisteredPathFromUrl(this._document);
			return attribute;
		}
		#endregion //Methods

		#region IDocumentBasedTask Members

		/// <summary>
		/// Gets or sets IsUsable
		/// </summary>
		public bool IsUsable
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets IsActive
		/// </summary>
		public bool IsActive
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets DocumentTitle
		/// </summary>
		public string DocumentTitle
		{
			get;
			set;
		}

		#endregion

		#region ISettings Members

		public event EventHandler<SettingsChangedEventArguments> SettingsChanged;

		/// <summary>
		/// Gets or sets XML settings string
		/// </summary>
		public string XML
		{
			get;
			set;
		}

		#endregion
	}
	#endregion //Class
}
