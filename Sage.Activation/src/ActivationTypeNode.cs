using System;
using System.Xml;

namespace Sage.Activation
{
	/// <summary>
	/// Reads the activation attributes of a task, policy or provider node, e.g.
	/// &lt;TaskElement ActivationType="DOT_NET" Assembly="tsDesktopTasks" Type="..." Codebase="[tspath://shared]"/&gt;
	/// or &lt;TaskElement ActivationType="COM" ProgID="..."/&gt;.
	/// </summary>
	public static class ActivationTypeNode
	{
		private const string ACTIVATION_TYPE_ATTRIBUTE = "ActivationType";
		private const string ASSEMBLY_ATTRIBUTE = "Assembly";
		private const string TYPE_ATTRIBUTE = "Type";
		private const string CODEBASE_ATTRIBUTE = "Codebase";
		private const string PROGID_ATTRIBUTE = "ProgID";

		/// <summary>
		/// "DOT_NET" or any <see cref="ActivationType"/> name (case ignored); DotNet when the
		/// attribute is absent.
		/// </summary>
		public static ActivationType GetActivationType(XmlNode node)
		{
			string value = GetAttributeValue(node, ACTIVATION_TYPE_ATTRIBUTE);
			if (value == null || value == "DOT_NET")
				return ActivationType.DotNet;
			try
			{
				return (ActivationType)Enum.Parse(typeof(ActivationType), value, true);
			}
			catch (ArgumentException)
			{
				throw new TypeFactoryException(String.Format("Unknown activation type '{0}'.", value));
			}
		}

		public static string GetAssemblyAttributeValue(XmlNode node)
		{
			return GetAttributeValue(node, ASSEMBLY_ATTRIBUTE);
		}

		public static string GetTypeAttributeValue(XmlNode node)
		{
			return GetAttributeValue(node, TYPE_ATTRIBUTE);
		}

		/// <summary>
		/// The codebase as written (e.g. "[tspath://shared]"), or an empty string when there is none.
		/// </summary>
		public static string GetCodebaseAttributeValue(XmlNode node)
		{
			return GetAttributeValue(node, CODEBASE_ATTRIBUTE) ?? String.Empty;
		}

		public static string GetProgIDAttributeValue(XmlNode node)
		{
			return GetAttributeValue(node, PROGID_ATTRIBUTE);
		}

		private static string GetAttributeValue(XmlNode node, string name)
		{
			XmlNode attribute = node.Attributes.GetNamedItem(name);
			return attribute == null ? null : attribute.Value;
		}
	}
}
