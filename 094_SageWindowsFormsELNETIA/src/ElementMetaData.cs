/*
 * Exposes the attributes of one Element node from the archive wizard metadata as read-only
 * properties. Each property reads the wrapped XmlNode again on every call, so nothing is cached.
 */
namespace Sage.Windows.Forms.ELNETIA
{
    using System;
	using System.Xml;
    using Sage.Business.ELNETIA;
    using Sage.Formatting;

    internal class ElementMetaData
	{
        /// <summary>
        /// The wrapped Element node. Its attributes are read each time a property is accessed.
        /// </summary>
        private XmlNode _element;

		public ElementMetaData(XmlNode element)
		{
			_element = element;
		}

		public string ID
		{
			// ID, Assembly and Type require their attributes: if one is missing, the indexer
			// returns null and reading Value throws NullReferenceException.
			get { return _element.Attributes["ID"].Value;}
		}

		public string Assembly
		{
            get { return _element.Attributes["Assembly"].Value; }
		}

        /// <summary>
        /// If there's no Codebase value then return local, that's the common case.
        /// </summary>
        public string Codebase
        {
            get 
            { 
                XmlAttribute codeBaseAttribute = _element.Attributes["Codebase"];
                if (codeBaseAttribute != null)
                {
                    return codeBaseAttribute.Value;
                }
                else 
                {
                    // Used whenever the Codebase attribute is absent.
                    return "tsPath://Shared/";
                }
            }
        }

		public string Type
		{
			get { return _element.Attributes["Type"].Value; }
		}

		public string Title
		{
			get 
            {	
				XmlAttribute attribute = _element.Attributes["Title"];
				if (attribute != null)
				{
	        		// Titles pass through ReplaceDescriptions, as data type names do in
	        		// ArchiveMetaData. A missing Title gives an empty string rather than null.
	        		IFormattingService _formattingService = new FormattingService();
					return _formattingService.ReplaceDescriptions(attribute.Value);
				}
				else
				{
					return String.Empty;
				}
			}
		}

		public string HelpTopic
		{
			get 
            { 
                XmlAttribute attribute = _element.Attributes["HelpTopic"];
                if (attribute != null)
                {
                    return attribute.Value;
                }
                else
                {
                    return string.Empty;
                }
            }
		}
	}
}
