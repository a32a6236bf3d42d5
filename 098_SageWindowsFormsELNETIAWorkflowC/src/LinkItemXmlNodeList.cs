/*
 * Loads a link XML file embedded in this assembly through a DTD-validating reader and exposes its
 * LinkItem elements. The constructor does all the work, so a file with no Links element makes
 * construction throw. The callback appends DTD validation errors to ErrorLog.txt instead of
 * stopping the load, so Validated reports only whether a Links element was found.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Reflection;


namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for LinkItemXmlNodeList.
	/// </summary>
	public class LinkItemXmlNodeList
	{
		private XmlNodeList _nodeList;

		private bool _bValidated;

		private string _sXmlLinkFile = "";

        public LinkItemXmlNodeList(string sXmlLinkFile)
        {
            _sXmlLinkFile = sXmlLinkFile;
            _CreateXmlNodeList();
        }

		#region XML File Validation Methods

		private static void ValidationCallback(object sender, ValidationEventArgs args)
		{
			string errorMessage = "Validation error loading: XmlLinkFile";

			// File.AppendText creates the log if it is absent and otherwise appends to it. The
			// relative path resolves against the process's current directory.
			StreamWriter errorLog = File.AppendText(@".\ErrorLog.txt");
			errorLog.WriteLine(errorMessage);
			errorLog.WriteLine(args.Message);
			errorLog.Close();
		}

		#endregion XML File Validation Methods

		#region Public Properties

		public XmlNodeList NodeList
		{
			get { return _nodeList; }
		}

		public bool Validated
		{
			get { return _bValidated; }
		}

		#endregion Public Properties

		#region Private Methods
        private void _CreateXmlNodeList()
        {
            XmlDocument validatedXmlDoc = _CreateValidatedXmlLinkDoc();

            _nodeList = validatedXmlDoc.GetElementsByTagName("LinkItem");

            if (_nodeList == null)
            {
                _bValidated = false;
            }
        }
		private XmlDocument _CreateValidatedXmlLinkDoc()
		{
			XmlValidatingReader xr = null;
			XmlTextReader xr1 = null;
			ValidationEventHandler xeh = new ValidationEventHandler(ValidationCallback);

			Assembly a = Assembly.GetExecutingAssembly();
			Stream xmlLinkFileStream = WorkflowUtilities.GetWorkflowPageResourceStream(a, _sXmlLinkFile);

			xr1 = new XmlTextReader(xmlLinkFileStream);
			xr = new XmlValidatingReader(xr1);
			xr.ValidationType = ValidationType.DTD;
			xr.ValidationEventHandler += xeh;

			// Turn on the validation 
			XmlDocument xd = new XmlDocument();
			xd.Load(xr);

			XmlNodeList linkNodeList = xd.SelectNodes("//Links");
			// The query is //Links, so a Links element anywhere in the document counts. If none is
			// found, Validated is set to false and the exception propagates out of the
			// constructor.
			if (linkNodeList.Count == 0)
			{
				string sErrorMessage = "No \"Link\" node found in" + _sXmlLinkFile;

				_bValidated = false;
				throw new System.InvalidOperationException(sErrorMessage);
			}

			_bValidated = true;

			return xd;
		}
		#endregion Private Methods
	}
}
