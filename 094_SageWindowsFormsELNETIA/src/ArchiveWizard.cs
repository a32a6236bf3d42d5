/*
 * Exposes an archive wizard to COM callers. They set options on this object one call at a time,
 * and ShowDialog later hands them to a new ArchiveWizardForm and shows it modally. The XML
 * document, icon, sizes, connection and client data are kept in fields until then. The wizard is
 * shown only once XML has been supplied, and the result is reported as 1 for OK and 0 for anything
 * else. An icon taken from a module is held as a native handle that this object destroys when it
 * replaces the icon or is disposed.
 */
using Sage.ApplicationServices.UI;
using Sage.Diagnostics;
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace Sage.Windows.Forms.ELNETIA
{
	[Guid("28A0552B-1CCD-40cb-BB0F-33E39FDD103C")]
	[ProgId("Sage.Windows.Forms.ELNETIA.ArchiveWizard"), ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class ArchiveWizard : IArchiveWizard, ITSModalDialog, IDisposable
	{
		#region Member Data

		private XmlDocument _document = null;
		private Icon _icon = null;
        private bool _disposed;
        private Sage.Data.AOF.IConnectionInfo _currentConnectionInfo = null;
		private int _clientWidth = 0;
		private int _clientHeight = 0;
		private int _minimumWidth = 0;
		private int _minimumHeight = 0;
		/// <summary>
		/// Created on the first SetClientDataHashTableEntry call, so it stays null and is passed to
		/// the form as null if no entry is ever added.
		/// </summary>
		private Hashtable _clientDataHashTable = null;

		[DllImport("Shell32", EntryPoint = "ExtractIconEx", CharSet = CharSet.Auto)]
		internal static extern int ExtractIconEx([MarshalAs(UnmanagedType.LPTStr)] string lpszFile, int nIconIndex, IntPtr[] phIconLarge, IntPtr[] phIconSmall, int nIcons);

		[DllImport("user32.dll", EntryPoint = "DestroyIcon", CharSet = CharSet.Auto)]
		internal static extern bool DestroyIcon(IntPtr phIcon);

		/// <summary>
		/// Native icon handle from ExtractIconEx; it is kept separately from _icon so it can be
		/// released with DestroyIcon.
		/// </summary>
		private IntPtr _hIcon = System.IntPtr.Zero;
		private string _titleText = string.Empty;

		#endregion

		#region Constructors / Destructor

		public ArchiveWizard()
		{
			// The default title comes from the assembly's string table; setting Text replaces it
			// before the dialog is shown.
			ResourceManager resourceManager = new ResourceManager("Sage.Windows.Forms.ELNETIA.StringTable", Assembly.GetExecutingAssembly());
			_titleText = resourceManager.GetString("DEFAULT_WINDOW_TITLE");
		}

		~ArchiveWizard()
		{
			// A finalizer call passes false, so only the native handle is released and the managed
			// Icon is not touched.
			Dispose(false);
		}	
				
		#endregion

		#region Implements ITSModalDialog
		public int Show()
		{
			// Same as ShowDialog with no parent handle.
			return ShowDialog(IntPtr.Zero);			
		}
		#endregion

		#region Implements IArchiveWizard
		public int ShowDialog(IntPtr parentHandle)
		{
			try
			{
				VerifyNotDisposed();

				// No XML means nothing to show, so the method reports 0 without creating a form.
				if (_document == null)
				{
					return 0;
				}

				DialogResult dlgResult = DialogResult.None;
				ArchiveWizardForm archiveWizardForm = new ArchiveWizardForm();				
				archiveWizardForm.Initialize(_document, _icon, _clientDataHashTable);
				archiveWizardForm.Text = _titleText;
				// Both dimensions must be positive: SetClientSize(800, 0) leaves the form's own
				// size in place.
				if (_clientWidth > 0 && _clientHeight > 0)
				{
					//have to set this in order to override the absolute minimums.
					archiveWizardForm.ClientSize = new Size(_clientWidth, _clientHeight);
				}

				if (_minimumWidth > 0 && _minimumHeight > 0)
				{
					archiveWizardForm.MinimumSize = new Size(_minimumWidth, _minimumHeight);
				}

				//if the current connection is set, attempt to pass it to the form
				if(_currentConnectionInfo!= null)
					archiveWizardForm.CurrentConnection = _currentConnectionInfo;

				if (parentHandle == IntPtr.Zero)
				{
					dlgResult = archiveWizardForm.ShowDialog();
				}
				else
				{
					// The native window handle from the caller is mapped to its WinForms control
					// to act as the owner.
					Control parent = Control.FromHandle(parentHandle);
					dlgResult = archiveWizardForm.ShowDialog(parent);
				}
						
				int retVal = 0;
            
				if( dlgResult == DialogResult.OK)
					retVal = 1;
            
				return (retVal);
			}
			catch(Exception ex)
			{
				ErrorTrace.WriteLine(this, ex.Message);
				throw;
			}
		}

        public string Text
        {
            get { return _titleText; }
            set { _titleText = value; }
        }

		public string XML
		{
			set
			{
				try
				{
					_document = null;
					_document = new XmlDocument();
					// A string that is not well-formed XML makes LoadXml throw, and the exception
					// is logged and rethrown to the caller.
					_document.LoadXml(value);
				}
				catch (Exception ex)
				{
					ErrorTrace.WriteLine(this, ex.Message);
					throw;
				}
			}
		}

		public void SetIcon(string module, int resourceID)
		{
			try
			{
				// ExtractIconEx treats a negative index as a resource identifier, so 101 becomes
				// -101 to select the icon with resource ID 101 rather than the 102nd icon.
				resourceID *= -1;
				SetIconWithIndex(module, resourceID);
			}
			catch (Exception ex)
			{
				ErrorTrace.WriteLine(this, ex.Message);
				throw;
			}
		}

		public void SetIconWithIndex(string module, int iconIndex)
		{
			try
			{
				VerifyNotDisposed();

				_icon = null;

				// The previous handle is destroyed before a new one is extracted, so repeated
				// calls do not leak handles.
				if ( _hIcon != System.IntPtr.Zero )
				{
					bool result = DestroyIcon( _hIcon );
					_hIcon = System.IntPtr.Zero;
				}

				IntPtr[] largeIcon = new IntPtr[] { IntPtr.Zero };
				int retVal = 0;
				// The array goes in the small-icon slot and null in the large one, so at most one
				// small icon is extracted.
				retVal = ExtractIconEx( module, iconIndex, null, largeIcon, 1 );

				if ( largeIcon[0] != System.IntPtr.Zero )
				{
					_hIcon = largeIcon[0];
					// Icon.FromHandle does not take ownership of the handle, which is why _hIcon
					// is kept and destroyed later.
					_icon  = System.Drawing.Icon.FromHandle( _hIcon );
				}
			}
			catch (Exception ex)
			{
				ErrorTrace.WriteLine(this, ex.Message);
				throw;
			}
		}

        /// <summary>
        /// This will pass a Sage.Data.AOF.IConnectionInfo object to
        /// the main wizard form.
        /// </summary>
        /// <param name="currentConnectionInfo"></param>
        public void SetCurrentConnection(object currentConnectionInfo)
        {
            // An object that is not an IConnectionInfo throws InvalidCastException here; null is
            // stored and ShowDialog then skips the assignment.
            _currentConnectionInfo = (Sage.Data.AOF.IConnectionInfo)currentConnectionInfo;
        }

		public void SetClientSize(int width, int height)
		{
			_clientWidth = width;
			_clientHeight = height;
		}

		public void SetMinimumSize(int width, int height)
		{
			_minimumWidth = width;
			_minimumHeight = height;
		}

		public void SetClientDataHashTableEntry(string hashKey, object hashObject)
		{
			try
			{
				if (_clientDataHashTable == null)
				{
					_clientDataHashTable = new Hashtable();
				}
				if (_clientDataHashTable.ContainsKey(hashKey))
				{
					string message = string.Format("Client hash table already contains this key: {0}.", hashKey);
				}
				// Hashtable.Add throws ArgumentException on a duplicate key, and that exception is
				// logged and rethrown, so each key can be set only once.
				_clientDataHashTable.Add(hashKey, hashObject);
			}
			catch (Exception ex)
			{
				ErrorTrace.WriteLine(this, ex.Message);
				throw;
			}
		}



	    #endregion
        
		#region Dispose Code
		public void Dispose()
		{
			// The _disposed guard makes repeated Dispose calls harmless, and it makes
			// VerifyNotDisposed reject later ShowDialog and SetIconWithIndex calls.
			if (!(_disposed))
			{
				Dispose(true);
				_disposed = true;
				GC.SuppressFinalize(this);
			}
		}
		
		private void Dispose(bool disposing)
		{
			if ((disposing) && _icon != null)
			{
				_icon.Dispose();
				_icon = null;
			}
            
			// The native handle is released on both the Dispose and the finalizer paths, because
			// it is unmanaged.
			if ( _hIcon != System.IntPtr.Zero )
			{
				bool result = DestroyIcon( _hIcon );
				_hIcon = System.IntPtr.Zero;
			}      
		}
		
		private void VerifyNotDisposed()
		{
			if (_disposed)
			{
				throw new ObjectDisposedException(GetType().Name);
			}
		}    
		#endregion

    }
}
