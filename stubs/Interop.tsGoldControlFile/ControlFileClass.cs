// Stand-in for the product's control file COM server (ProgID TsGoldControlFile.ControlFile), which is
// not available here. It reads the custom descriptions from the control file TS.CTL of the connected
// data folder, kept here as plain XML:
//   <ControlFile CompanyName="..."><CustomDescription Section="1" Field="2">Phase</CustomDescription></ControlFile>
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using Interop.tsDataConnection;

namespace Interop.tsGoldControlFile
{
	[ProgId("TsGoldControlFile.ControlFile")]
	[ClassInterface(ClassInterfaceType.None)]
	public class ControlFileClass : ICustomDescriptions
	{
		private IDataConnection _connection;

		public IDataConnection DataConnection
		{
			get { return _connection; }
			set { _connection = value; }
		}

		public string Description(short fieldNumber, short sectionNumber)
		{
			if (_connection == null || !_connection.Connected)
			{
				throw new InvalidOperationException("The control file has no open data connection.");
			}

			XmlDocument document = new XmlDocument();
			document.Load(Path.Combine(_connection.ConnectionString, "TS.CTL"));
			XmlNode description = document.DocumentElement.SelectSingleNode(string.Format(
				"CustomDescription[@Field='{0}' and @Section='{1}']", fieldNumber, sectionNumber));
			return description == null ? string.Empty : description.InnerText;
		}
	}
}
