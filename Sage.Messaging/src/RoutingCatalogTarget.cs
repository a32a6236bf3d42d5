/*
 * Represents one target entry of a routing catalog and converts it to and from its XML element.
 * Reading an element starts from the defaults of the parameterless constructor and overrides only
 * the attributes present. Writing always emits all eight attributes, so a target that is loaded
 * and saved gains any attributes its source omitted.
 */
using System;
using System.Xml;

namespace Sage.Messaging
{
	/// <summary>
	/// A target of a routing catalog message: &lt;RoutingCatalogTarget TargetId=".." Assembly=".."
	/// QualifiedTypeName=".." ExecutionEnvironment="managed|unmanaged" Location="local|remote" URI=".."
	/// HasReturnParams="true|false" CacheTarget="true|false"/&gt;
	/// </summary>
	[Serializable]
	public class RoutingCatalogTarget : IRoutingCatalogTarget
	{
		internal const string Element = "RoutingCatalogTarget";

		public RoutingCatalogTarget()
		{
			// Defaults are an empty id, assembly, type and URI, with managed, local, returning
			// parameters and not cached.
			TargetId = Assembly = QualifiedTypeName = URI = String.Empty;
			ExecutionEnvironment = "managed";
			Location = "local";
			HasReturnParams = "true";
			CacheTarget = "false";
		}

		internal RoutingCatalogTarget(XmlElement element)
			: this()
		{
			foreach (XmlAttribute attribute in element.Attributes)
			{
				// Matching is case-sensitive and unknown attributes are ignored. A value is taken
				// as written, with no check that it is one of the allowed words.
				switch (attribute.Name)
				{
					case "TargetId": TargetId = attribute.Value; break;
					case "Assembly": Assembly = attribute.Value; break;
					case "QualifiedTypeName": QualifiedTypeName = attribute.Value; break;
					case "ExecutionEnvironment": ExecutionEnvironment = attribute.Value; break;
					case "Location": Location = attribute.Value; break;
					case "URI": URI = attribute.Value; break;
					case "HasReturnParams": HasReturnParams = attribute.Value; break;
					case "CacheTarget": CacheTarget = attribute.Value; break;
				}
			}
		}

		public string TargetId { get; set; }

		public string Assembly { get; set; }

		public string QualifiedTypeName { get; set; }

		public string ExecutionEnvironment { get; set; }

		public string Location { get; set; }

		public string URI { get; set; }

		public string HasReturnParams { get; set; }

		public string CacheTarget { get; set; }

		public string Xml
		{
			get
			{
				// Builds a standalone document holding only this element; RoutingCatalog parses
				// this string to copy targets of other types.
				XmlDocument document = new XmlDocument();
				document.AppendChild(ToElement(document));
				return document.OuterXml;
			}
		}

		internal XmlElement ToElement(XmlDocument document)
		{
			// The element belongs to the given document, so the caller can append it there without
			// importing it.
			XmlElement element = document.CreateElement(Element);
			element.SetAttribute("TargetId", TargetId);
			element.SetAttribute("Assembly", Assembly);
			element.SetAttribute("QualifiedTypeName", QualifiedTypeName);
			element.SetAttribute("ExecutionEnvironment", ExecutionEnvironment);
			element.SetAttribute("Location", Location);
			element.SetAttribute("URI", URI);
			element.SetAttribute("HasReturnParams", HasReturnParams);
			element.SetAttribute("CacheTarget", CacheTarget);
			return element;
		}
	}
}
