/*
 * A success response with its ordered return parameters. It is read from and written to a
 * SuccessResponse element whose ReturnParam children carry name and type attributes and hold the
 * value as text.
 */
using System;
using System.Xml;

namespace Sage.Messaging
{
	/// <summary>
	/// The response of a target that handled a message, with its return parameters.
	/// </summary>
	[Serializable]
	public class SuccessResponse : MessageResponse, ISuccessResponse
	{
		internal const string Element = "SuccessResponse";

		private readonly ReturnParamCollection _returnParams = new ReturnParamCollection();

		public SuccessResponse()
		{
		}

		public SuccessResponse(string targetId)
		{
			TargetId = targetId;
		}

		internal SuccessResponse(XmlElement element)
		{
			// A missing attribute reads as an empty string, and each ReturnParam child is added in
			// document order.
			TargetId = element.GetAttribute(TargetIdAttribute);
			foreach (XmlNode node in element.SelectNodes(ReturnParam.Element))
			{
				XmlElement param = (XmlElement)node;
				_returnParams.Add(new ReturnParam(param.GetAttribute(ReturnParam.NameAttribute), param.InnerText, param.GetAttribute(ReturnParam.TypeAttribute)));
			}
		}

		public IReturnParams ReturnParams
		{
			get { return _returnParams; }
		}

		internal override XmlElement ToElement(XmlDocument document)
		{
			XmlElement element = document.CreateElement(Element);
			element.SetAttribute(TargetIdAttribute, TargetId);
			foreach (IReturnParam param in _returnParams)
			{
				XmlElement child = document.CreateElement(ReturnParam.Element);
				child.SetAttribute(ReturnParam.NameAttribute, param.Name);
				// A null type or value is written as an empty string, so after a round trip it
				// reads back as empty rather than null.
				child.SetAttribute(ReturnParam.TypeAttribute, param.Type ?? String.Empty);
				child.InnerText = param.Value ?? String.Empty;
				element.AppendChild(child);
			}
			return element;
		}
	}
}
