namespace Sage.Windows.Forms.ELNETIA
{
	using System;
	using System.Xml;
	using System.Reflection;
	using System.IO;
	using System.Text;
    using Sage.Business.ELNETIA;
    using Sage.Formatting;
	/// <summary>
	/// ArchiveMetaData loads the XML metadata that configures the ArchiveWizard.
	/// </summary>
	internal class ArchiveMetaData
	{
        /// <summary>
        /// Assigned only after the document passes schema validation, so every query below runs
        /// against validated XML.
        /// </summary>
        private XmlDocument _doc;
        /// <summary>
        /// Shared by all instances: ValidateNode resets it and ValidationCallBack clears it, so it
        /// holds the result of the latest validation.
        /// </summary>
        private static bool _isNodeValid = true;

        #region Constructor
		// Constructs and validates the reader
		public ArchiveMetaData(XmlDocument document)
		{
			// Schema errors come back as false and become an ApplicationException. XML that is not
			// well formed throws XmlException from the validation itself.
			bool isXmlValidated = ArchiveMetaData.ValidateNode(document);
			if(! isXmlValidated)
			{
				throw new ApplicationException("Invalid Archive XML");
			}
			_doc = document;
		}
        #endregion Constructor

        #region Data Types
        /// <summary>
        /// Returns whether there is only one data type configured.
        /// </summary>
        public bool OnlyOneDataType()
        {
            // True only for exactly one Type. Zero types also gives false.
            XmlNodeList nodeList = _doc.SelectNodes("/ArchiveWizard/DataTypes/Type");
            if (nodeList.Count == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The data type is that described on the Type node.
        /// </summary>
        public string SingleDataType
        {
            get
            {
                XmlNodeList dataTypes = _doc.SelectNodes("/ArchiveWizard/DataTypes/Type");

                // Null for zero or several types. The name goes through ReplaceDescriptions, so it
                // matches the strings TopLevelDataTypes returns.
                if (dataTypes.Count == 1)
                {
                    string name = dataTypes[0].Attributes["Name"].Value;
                    IFormattingService _formattingService = new FormattingService();
                    return _formattingService.ReplaceDescriptions(name);
                } 
                else 
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// This array contains the data types which will populate the data types combobox.
        /// </summary>
        public string[] TopLevelDataTypes
        {
            get
            {
                XmlNodeList dataTypes = _doc.SelectNodes("/ArchiveWizard/DataTypes/Type");
                // Entries keep document order and hold the formatted names, which GetTypeNode maps
                // back to their Type nodes.
                string[] topLevelDataTypes = new string[dataTypes.Count];

                for (int i = 0; i < dataTypes.Count; i++)
                {
                    string name = dataTypes[i].Attributes["Name"].Value;
                    IFormattingService _formattingService = new FormattingService();
                    topLevelDataTypes[i] = _formattingService.ReplaceDescriptions(name);
                }
                return topLevelDataTypes;
            } 
        }

        /// <summary>
        /// This method finds out which element should be used for display and 
        /// returns the ID's of the given element's children.
        /// </summary>
        public string[] CriteriaElementIDs(string dataType)
        {
            XmlNode typeNode = GetTypeNode(dataType);
            // Elements and CriteriaElements are read without a null check, so each Type is
            // expected to have both. Only PreprocessingElements may be absent.
            XmlNodeList criteriaNodes = typeNode.SelectSingleNode("Elements").SelectSingleNode("CriteriaElements").SelectNodes("Element");

            return ElementIDs(criteriaNodes);
        }

        public string[] PreprocessingElementIDs(string dataType)
        {
            XmlNode typeNode = GetTypeNode(dataType);
            XmlNode preprocessingElementsNode = typeNode.SelectSingleNode("Elements").SelectSingleNode("PreprocessingElements");
            // Returns null, not an empty array, when the type has no PreprocessingElements.
            if (preprocessingElementsNode != null)
            {
                XmlNodeList preprocessingNodes = preprocessingElementsNode.SelectNodes("Element");
                return ElementIDs(preprocessingNodes);
            }
            return null;
        }

        /// <summary>
        /// There can be only on WarningElement in the meta data.
        /// The array gets populated if there is one or else it will be zero length.
        /// </summary>
        public ElementMetaData[] WarningElements()
        {
            int numberOfWarningElements = 0;

            // If WarningElement exists but has no Element child, the array still has length one
            // and its entry stays null.
            XmlNode warningElementNode = _doc.SelectSingleNode("ArchiveWizard").SelectSingleNode("WarningElement");

            XmlNode elementNode = null;

            if (warningElementNode != null)
            {
                elementNode = warningElementNode.SelectSingleNode("Element");
                numberOfWarningElements = 1;
            }

            ElementMetaData[] warningElements = new ElementMetaData[numberOfWarningElements];

            if (numberOfWarningElements == 1 && elementNode != null)
            {
                warningElements[0] = new ElementMetaData(elementNode);
            }

            return warningElements;
        }

        /// <summary>
        /// This method constructs and returns an array of CriteriaElement objects.
        /// </summary>
        public ElementMetaData[] CriteriaElements()
        {
            return GetElements("CriteriaElements");
        }

        public ElementMetaData[] PreprocessingElements()
        {
            return GetElements("PreprocessingElements");
        }
  
        /// <summary>
        /// The description on the welcome page.
        /// </summary>
        public StringBuilder WelcomePageDescription
        {
            get
            {
                XmlNode targetNode = _doc.SelectSingleNode("ArchiveWizard").SelectSingleNode("WelcomePage");
                return GetPageAttribute(targetNode, "Description");
            }
        }

        /// <summary>
        /// The description on the select data page.
        /// </summary>
        public StringBuilder SelectDataPageDescription
        {
            get
            {
                XmlNode targetNode = _doc.SelectSingleNode("ArchiveWizard").SelectSingleNode("SelectDataPage");
                return GetPageAttribute(targetNode, "Description");
            }
        }

        public bool DisplayJournalPage()
        {
            XmlNode targetNode = _doc.SelectSingleNode("ArchiveWizard").SelectSingleNode("JournalPage");
            StringBuilder answer = GetPageAttribute(targetNode, "Display");
            bool result = true;
            if (answer.Length > 0)
            {
                // A missing page or attribute means the journal page is shown. Convert.ToBoolean
                // accepts only True or False, in any case, and throws FormatException on other
                // text.
                result = Convert.ToBoolean(answer.ToString());
            }
            return result;
        }

        public StringBuilder CancelMoveWarning
        {
            get
            {
                XmlNode targetNode = _doc.SelectSingleNode("ArchiveWizard").SelectSingleNode("MovingPage");
                StringBuilder result = new StringBuilder();
                // Empty builder when no custom warning is configured. The move page then falls
                // back to its default text.
                if (targetNode != null && targetNode.Attributes["CancelMoveWarning"] != null)
                {
					result.Append(targetNode.Attributes["CancelMoveWarning"].Value);
                }
                return result;
            }
        }

        #endregion Pages


        #region Private Methods

        /// <summary>
        /// Retrieves the Type XmlNode that matches the given data type description.
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        private XmlNode GetTypeNode(string dataType)
        {
            XmlNode study = null;
            XmlNodeList dataTypes = _doc.SelectNodes("/ArchiveWizard/DataTypes/Type");

            // Each Name is formatted the same way as in TopLevelDataTypes before comparing, so
            // callers pass the displayed string. The first match wins, and no match throws.
            foreach (XmlNode cmd in dataTypes)
            {
                IFormattingService _formattingService = new FormattingService();
                string name = cmd.Attributes["Name"].Value;
                name = _formattingService.ReplaceDescriptions(name);
                if (name == dataType)
                {
                    study = cmd;
                    break;
                }
            }
            if (study == null)
            {
                throw new ApplicationException("No matching type node was found.");
            }
            return study;
        }

        /// <summary>
        /// This private method constructs and returns an array of ElementMetaData objects.
        /// </summary>
        /// <returns>An array of generic ElementMetaData objects.</returns>
        private ElementMetaData[] GetElements(string type)
        {
            // The path has no Type filter, so elements of every data type are collected together
            // in document order.
            string path = string.Format("{0}/{1}/{2}", "/ArchiveWizard/DataTypes/Type/Elements", type, "Element");
            XmlNodeList elementNodes = _doc.SelectNodes(path);

            int size = 0;

            if (elementNodes != null)
            {
                size = size + elementNodes.Count;
            }

            ElementMetaData[] elements = new ElementMetaData[size];

            int i = 0;

            if (elementNodes != null)
            {
                foreach (XmlNode node in elementNodes)
                {
                    elements[i] = new ElementMetaData(node);
                    i++;
                }
            }
            return elements;
        }

        private string[] ElementIDs(XmlNodeList nodeList)
        {
            if (nodeList != null)
            {
                string[] ids = new string[nodeList.Count];
                for (int i = 0; i < nodeList.Count; i++)
                {
                    // Every Element must carry an ID attribute. A null list gives null.
                    ids[i] = nodeList[i].Attributes["ID"].Value;
                }
                return ids;
            }
            return null;
        }

        /// <summary>
        /// Provides the mechanism to validate the Node XML.
        /// </summary>
        /// <param name="node">The node to validate.</param>
        /// <returns>true if valid else false.</returns>
        private static bool ValidateNode(XmlNode node)
        {
            // Reset before each run because the flag is static and an earlier failure would
            // otherwise persist.
            ArchiveMetaData._isNodeValid = true;
            Assembly assembly = Assembly.GetExecutingAssembly();

            string tableResource = "Sage.Windows.Forms.ELNETIA.Archive.xsd";
            Stream xmlSchemaStream = assembly.GetManifestResourceStream(tableResource);

            XmlTextReader schemaReader = new XmlTextReader(xmlSchemaStream);
            StringReader sreader = new StringReader(node.OuterXml);

            XmlReader reader = new XmlTextReader(sreader);
            XmlValidatingReader vreader = new XmlValidatingReader(reader);
            // With a resolver that holds nothing, external references in the document are not
            // fetched during validation (a null resolver does the same on .NET, but Mono then
            // ignores the schemas).
            vreader.XmlResolver = new System.Xml.Resolvers.XmlPreloadedResolver(System.Xml.Resolvers.XmlKnownDtds.None);
            vreader.ValidationType = ValidationType.Schema;
            // The schema comes from the Archive.xsd resource embedded in this assembly.
            vreader.Schemas.Add(null, schemaReader);
            // Validation errors raise this event instead of throwing, so reading goes on to the
            // end and only the flag records the failure.
            vreader.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(ValidationCallBack);

            try
            {
                while (vreader.Read());
            }
            catch (XmlException)
            {
                throw;
            }
        
            schemaReader.Close();
            xmlSchemaStream.Close();

            sreader.Close();
            reader.Close();
            vreader.Close();

            return ArchiveMetaData._isNodeValid;
        }

        /// <summary>
        /// Handles validation errors on the Node XML.
        /// </summary>
        /// <param name="sender">The method that raises the validation event.</param>
        /// <param name="args">The event arguments.</param>
        private static void ValidationCallBack(object sender, System.Xml.Schema.ValidationEventArgs args)
        {
            ArchiveMetaData._isNodeValid = false;
        }

        /// <summary>
        /// Never returns null. A missing node or attribute gives an empty builder, which callers
        /// test with Length.
        /// </summary>
        private StringBuilder GetPageAttribute(XmlNode node, string attributeName)
		{   
            StringBuilder answer = new StringBuilder();
            if (node != null && node.Attributes[attributeName] != null)
            {
                answer.Append(node.Attributes[attributeName].Value);
            }
			return answer;
		}
        #endregion Private Methods
    }
}
