using System;
using System.IO;
using System.Xml;

namespace Sage.Messaging
{
	/// <summary>
	/// A routing catalog, and the loading of catalog files (XML, or encrypted, see
	/// <see cref="RoutingCatalogFile"/>) into it:
	/// &lt;RoutingCatalog&gt;&lt;RoutingCatalogMessage MessageId=".."&gt;&lt;RoutingCatalogTarget .../&gt;&lt;/RoutingCatalogMessage&gt;&lt;/RoutingCatalog&gt;
	/// </summary>
	[Serializable]
	public class RoutingCatalog : IRoutingCatalog, IRoutingCatalogPersist
	{
		internal const string Element = "RoutingCatalog";

		private readonly RoutingCatalogMessageCollection _messages = new RoutingCatalogMessageCollection();

		public IRoutingCatalogMessages RoutingCatalogMessages
		{
			get { return _messages; }
		}

		public void LoadFrom(string path)
		{
			LoadXml(File.ReadAllText(path));
		}

		/// <summary>
		/// Adds the messages and targets of a catalog; a target of a message that the catalog already
		/// holds joins the message's targets.
		/// </summary>
		internal void LoadXml(string xml)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);
			foreach (XmlNode node in document.DocumentElement.SelectNodes(RoutingCatalogMessage.Element))
			{
				string messageId = ((XmlElement)node).GetAttribute("MessageId");
				IRoutingCatalogMessage message = _messages.Find(messageId);
				if (message == null)
				{
					message = new RoutingCatalogMessage { MessageId = messageId };
					_messages.Add(message);
				}
				foreach (XmlNode target in node.SelectNodes(RoutingCatalogTarget.Element))
				{
					message.RoutingCatalogTargets.Add(new RoutingCatalogTarget((XmlElement)target));
				}
			}
		}

		internal string Xml
		{
			get
			{
				XmlDocument document = new XmlDocument();
				XmlElement root = document.CreateElement(Element);
				document.AppendChild(root);
				foreach (IRoutingCatalogMessage message in _messages)
				{
					XmlElement element = document.CreateElement(RoutingCatalogMessage.Element);
					element.SetAttribute("MessageId", message.MessageId);
					foreach (IRoutingCatalogTarget target in (RoutingCatalogTargetCollection)message.RoutingCatalogTargets)
					{
						RoutingCatalogTarget own = target as RoutingCatalogTarget;
						if (own == null)
						{
							XmlDocument copy = new XmlDocument();
							copy.LoadXml(target.Xml);
							own = new RoutingCatalogTarget(copy.DocumentElement);
						}
						element.AppendChild(own.ToElement(document));
					}
					root.AppendChild(element);
				}
				return document.OuterXml;
			}
		}
	}
}
