/*
 * Answers custom-description messages. The Translate handler reads Field, Section and an optional
 * Folder from the message's named properties, points the shared data connection at that folder,
 * and returns the text from ControlFile as the ReturnValue. The connection stays open between
 * messages, so a later Translate without a Folder reads through the folder last connected.
 * ResetConnection closes it.
 */
using System;
using Sage.Messaging;
using Sage.Xml;

namespace Sage.ApplicationServices.UI
{
	/// <summary>
	/// Summary description for CustomDescriptionTarget.
	/// </summary>
	internal partial class CustomDescriptionTarget : IMessageTargetDispatcherInitializer
	{
		private static readonly string CONTROLFILE_PROGID    = ("TsGoldControlFile.ControlFile");
		private static readonly string DATACONNECTION_PROGID = ("Solvinor.GoldDataConnection.DataConnection");
		private static readonly string FIELD_PROP  = ("Field");
		private static readonly string SECTION_PROP = ("Section");
		private static readonly string FOLDER_PROP  = ("Folder");
		private static readonly string TargetID     = ("CustomDescriptionTarget");

		/// <summary>
		/// Created on the first SetDataFolder call and reused for the life of this target, so its
		/// connected state carries over from one message to the next.
		/// </summary>
		Interop.tsDataConnection.IDataConnection _dataConnection = null;

		Interop.tsGoldControlFile.ICustomDescriptions _controlFile = null;

		public CustomDescriptionTarget()
		{
		} 

		/// <summary>
		/// Any failure is logged and swallowed, so the caller gets an empty string and still sends
		/// a success response.
		/// </summary>
		private string GetCustomDescription(short fieldNumber, short sectionNumber)
		{
			string returnVal = string.Empty;

			try
			{
				returnVal = ControlFile.Description(fieldNumber, sectionNumber);
			}
			catch (Exception e)
			{
				string msg = string.Format("An error has occured loading a custom description. Details: {0}", e.Message);
				Sage.Diagnostics.EventLogger.WriteMessage(("CustomDescriptionParser"), msg, Sage.Diagnostics.MessageType.Error);
			}

			return returnVal;
		}

		/// <summary>
		/// A null or empty folder disconnects. Any other folder keeps the current connection when
		/// ConnectionString matches it ignoring case, and otherwise disconnects and reconnects. For
		/// example, while connected to C:\Data\A, a request for c:\data\a leaves the connection
		/// alone, while C:\Data\B closes it and reopens it.
		/// </summary>
		private void SetDataFolder(string dataFolder)
		{
			if (_dataConnection == null)
			{
				_dataConnection = (Interop.tsDataConnection.IDataConnection)Sage.Activation.TypeFactory.CreateCOMComponent(DATACONNECTION_PROGID);
			}

			if (dataFolder == null || dataFolder == string.Empty)
			{
				if (_dataConnection.Connected == true)
				{
					_dataConnection.Disconnect();
				}
			}
			else
			{
				if (_dataConnection.Connected == true &&
					string.Compare(_dataConnection.ConnectionString, dataFolder, true) != 0)
				{
					_dataConnection.Disconnect();
				}

				if (_dataConnection.Connected == false)
				{
					_dataConnection.Connect(dataFolder);     
				}
			}
		}

		#region MessageBoard functions exposed for SendMessage and PostMessage

		/// <summary>
		/// Always answers success, even when nothing was connected, and creates the connection
		/// object if none exists yet.
		/// </summary>
		public string ResetConnection(string xmlTypeDescriptor, object argument)
		{
			SetDataFolder(null);
			SuccessResponse sr = new SuccessResponse(TargetID);
			return sr.Xml;
		}

		public string GetCustomDescription(string xmlTypeDescriptor, object argument)
		{
			string returnVal = string.Empty;

			try
			{
				// -1 marks a missing property, so a message lacking Field or Section gets the
				// Invalid parameter reply. A value Convert.ToInt16 cannot parse, such as 40000 or
				// text, throws and becomes an ErrorResponse instead.
				short field   = -1;
				short section = -1;
				string folder = string.Empty;

				Sage.Xml.XmlAsNamedProperties namedProps = MTDXmlProps.GetNamedProps(xmlTypeDescriptor);

				if (namedProps.HasProperty(FIELD_PROP))
				{
					field = Convert.ToInt16((string)namedProps.GetPropertyValue(FIELD_PROP));
				}

				if (namedProps.HasProperty(SECTION_PROP))
				{
					section = Convert.ToInt16((string)namedProps.GetPropertyValue(SECTION_PROP));
				}
                
				if (field >= 0 && section >= 0)
				{
					// An absent or empty Folder leaves the existing connection as it is.
					if (namedProps.HasProperty(FOLDER_PROP))
					{
						folder = (string)namedProps.GetPropertyValue(FOLDER_PROP);
						if (folder != null && folder != string.Empty)
						{
							SetDataFolder(folder);
						}
					}
 
					string customDesc = GetCustomDescription(field, section);           
					SuccessResponse sr= new SuccessResponse(TargetID);
					returnVal = EnterpriseMessageResponse.MakeSuccessReturnValue(TargetID, customDesc);
				}
				else
				{
					ErrorResponse er = new ErrorResponse(TargetID, "Invalid parameter");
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

		public void Initialize(IMessageTargetDispatcher dispatcher)
		{
			dispatcher.RegisterMessageTargetWithReturnDelegate(EnterpriseMessageIds.CUSTOM_DESC_TRANSLATE, this, "GetCustomDescription");
			dispatcher.RegisterMessageTargetWithReturnDelegate(EnterpriseMessageIds.CUSTOM_DESC_RESET,     this, "ResetConnection");
		}
		#endregion
	}
}
