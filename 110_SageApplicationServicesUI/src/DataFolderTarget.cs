/*
 * Answers data-folder messages by delegating to one COM data-folder object that is created on
 * first use and shared by every handler. Most handlers read the folder from the message's Folder
 * property, while Type takes it from the argument. Each handler calls the object and wraps the
 * result as a success response carrying ReturnValue. A missing folder or any exception becomes an
 * ErrorResponse, so no handler throws to the dispatcher. Boolean answers travel as the strings
 * true and false.
 */
using System;

using Sage.Messaging;
using Sage.Xml;

namespace Sage.ApplicationServices.UI
{
	/// <summary>
	/// Summary description for DataFolderTarget.
	/// </summary>
	internal class DataFolderTarget : IMessageTargetDispatcherInitializer
	{
		private static readonly string FOLDER_PROP    = ("Folder");
		private static readonly string DATAFOLDER_PROGID  = ("tsDataFolder.DataFolder");
		private static readonly string TargetID = ("DataFolderTarget");
		private Interop.tsDataFolder.IDataFolder _dataFolder = null;

		public DataFolderTarget()
		{
		}

		/// <summary>
		/// Creates the COM object once; later calls reuse it, so every handler works on the same
		/// instance.
		/// </summary>
		private Interop.tsDataFolder.IDataFolder DataFolder
		{
			get
			{
				if (_dataFolder == null)
				{
					_dataFolder = (Interop.tsDataFolder.IDataFolder)Sage.Activation.TypeFactory.CreateCOMComponent(DATAFOLDER_PROGID);
				}
				return _dataFolder;
			}
		}

		/// <summary>
		/// Returns empty when the descriptor has no Folder property. Callers still test for null
		/// too, since the stored value is cast as is.
		/// </summary>
		private string GetFolderProperty(string xmlTypeDescriptor)
		{
			string returnVal = string.Empty;

			Sage.Xml.XmlAsNamedProperties namedProps = MTDXmlProps.GetNamedProps(xmlTypeDescriptor);

			if (namedProps.HasProperty(FOLDER_PROP))
			{
				returnVal = (string)namedProps.GetPropertyValue(FOLDER_PROP);        
			}

			return returnVal;
		}

		public string SetLast(string xmlTypeDescriptor, object argument)
		{
			string returnVal = string.Empty;

			try
			{
				string folder = GetFolderProperty(xmlTypeDescriptor);  

				// An empty or missing folder gets an error reply rather than clearing the stored
				// last folder.
				if (folder != null && folder != string.Empty)
				{
					DataFolder.LastDataFolder = folder;

					// Passing null leaves out the ReturnValue parameter entirely, so the reply is
					// a bare success.
					returnVal = EnterpriseMessageResponse.MakeSuccessReturnValue(TargetID, null);
				}
				else
				{
					ErrorResponse er = new ErrorResponse(TargetID, "Must provide a folder property.");
					returnVal = er.Xml;
				}
			}
			catch (Exception e)
			{
				ErrorResponse er = new ErrorResponse(TargetID, e);
				returnVal = er.Xml;
			}

			return returnVal;
		}

		public string GetLast(string xmlTypeDescriptor, object argument)
		{
			string returnVal = string.Empty;

			try
			{
				// The path is escaped because it is embedded in the response XML, where characters
				// such as & or < would otherwise break it.
				returnVal = EnterpriseMessageResponse.MakeSuccessReturnValue(TargetID, XmlStringEscape.Escape(DataFolder.LastDataFolder));
			}
			catch (Exception e)
			{
				ErrorResponse er = new ErrorResponse(TargetID, e);
				returnVal = er.Xml;
			}

			return returnVal;

		}

		public string GetCompanyName(string xmlTypeDescriptor, object argument)
		{
			string returnVal = string.Empty;

			try
			{
				string folder = GetFolderProperty(xmlTypeDescriptor);
				if (folder != null && folder != string.Empty)
				{
                    returnVal = EnterpriseMessageResponse.MakeSuccessReturnValue(TargetID, XmlStringEscape.Escape(DataFolder.GetCompanyName(folder)));
				}
				else
				{
					ErrorResponse er = new ErrorResponse(TargetID, "Must provide a folder property.");
					returnVal = er.Xml;
				}
			}
			catch (Exception e)
			{
				ErrorResponse er = new ErrorResponse(TargetID, e);
				returnVal = er.Xml;
			}

			return returnVal;
		}
 
		public string IsValid(string xmlTypeDescriptor, object argument)
		{
			string returnVal = string.Empty;

			try
			{
				string folder = GetFolderProperty(xmlTypeDescriptor);
				if (folder != null && folder != string.Empty)
				{
					// Starts as false and flips only when the COM object confirms the folder, so
					// the reply is always one of the two strings.
					string sVal = "false";
					if (DataFolder.ValidDataFolder(folder))
					{
						sVal = "true";
					}

					returnVal = EnterpriseMessageResponse.MakeSuccessReturnValue(TargetID, sVal);
				}
				else
				{
					ErrorResponse er = new ErrorResponse(TargetID, "Must provide a folder property.");
					returnVal = er.Xml;
				}
			}
			catch (Exception e)
			{
				ErrorResponse er = new ErrorResponse(TargetID, e);
				returnVal = er.Xml;
			}

			return returnVal;
		}

		public string UseLast(string xmlTypeDescriptor, object argument)
		{
			string returnVal = string.Empty;

			try
			{
				string sVal = "false";
				if (DataFolder.UseLastDataFolder == true)
				{
					sVal = "true";
				}

				returnVal = EnterpriseMessageResponse.MakeSuccessReturnValue(TargetID, sVal);
			}
			catch (Exception e)
			{
				ErrorResponse er = new ErrorResponse(TargetID, e);
				returnVal = er.Xml;
			}

			return returnVal;
		}

		public string Type(string xmlTypeDescriptor, object argument)
		{
			string returnVal = string.Empty;

			try
			{
				// The folder comes from the argument, not the descriptor, and a non-string
				// argument fails the cast and is reported as an error. The first four characters
				// of the enum name are dropped before it is returned. A name shorter than that
				// throws and also becomes an ErrorResponse.
				string str = DataFolder.GetFolderType((string)argument).ToString();
				str = str.Substring(4);
				returnVal = EnterpriseMessageResponse.MakeSuccessReturnValue(TargetID, str);
			}
			catch (Exception e)
			{
				ErrorResponse er = new ErrorResponse(TargetID, e);
				returnVal = er.Xml;
			}

			return returnVal;
		}

		public void Initialize(IMessageTargetDispatcher dispatcher)
		{
			// Each ID maps to the method named in its string, so renaming a handler needs the
			// matching string changed here.
			dispatcher.RegisterMessageTargetWithReturnDelegate(EnterpriseMessageIds.DATAFOLDER_USELAST,     this, "UseLast");
			dispatcher.RegisterMessageTargetWithReturnDelegate(EnterpriseMessageIds.DATAFOLDER_SETLAST,     this, "SetLast");
			dispatcher.RegisterMessageTargetWithReturnDelegate(EnterpriseMessageIds.DATAFOLDER_GETLAST,     this, "GetLast");
			dispatcher.RegisterMessageTargetWithReturnDelegate(EnterpriseMessageIds.DATAFOLDER_COMPANYNAME, this, "GetCompanyName");
			dispatcher.RegisterMessageTargetWithReturnDelegate(EnterpriseMessageIds.DATAFOLDER_ISVALID,     this, "IsValid");
			dispatcher.RegisterMessageTargetWithReturnDelegate(EnterpriseMessageIds.DATAFOLDER_TYPE,        this, "Type");
		}
	}
}
