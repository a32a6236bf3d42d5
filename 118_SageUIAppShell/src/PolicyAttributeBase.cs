using System.Xml;

using Sage.Xml;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// This is the abstract base class from which attribute objects, such as required or optional
	/// policy attributes are derived
	/// </summary>
	public abstract class PolicyAttributeBase
	{
		/// <summary>
		/// Required constructor method
		/// </summary>
		/// <param name="name">The name of the attribute.</param>
		protected PolicyAttributeBase(string name)
		{
			// The name is the XML attribute name used both to read and to write.
			m_Name = name;
		}

		/// <summary>
		/// Name property accessor
		/// </summary>
		public string Name
		{
			get { return m_Name; }
		}

		private string m_Name;

		/// <summary>
		/// Value property accessor
		/// </summary>
		public string Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}

		/// <summary>
		/// Starts empty, so an unloaded attribute reads as "" rather than null.
		/// </summary>
		private string m_Value = string.Empty;

		/// <summary>
		/// Abstract method required of subclasses to read the data in XML and make it available
		/// </summary>
		/// <param name="policyInfo">The XML node containing the attributes that will be read.
		/// </param>
		public abstract void LoadFromXML(XmlNode policyInfo);

		/// <summary>
		/// Abstract method required of subclasses that defines the way that data is
		/// saved into XML as regards this attribute.
		/// </summary>
		/// <param name="customInfoElement">The XML element that contains the policy
		/// data attribute to be added to this element.</param>
		public abstract void WriteToXML( XmlElement customInfoElement);

	}

	/// <summary>
	/// This class implements a required attribute policy.
	/// </summary>
	public class RequiredPolicyAttribute : PolicyAttributeBase
	{
		/// <summary>
		/// Required constructor.
		/// </summary>
		/// <param name="name">Name of the required attribute.</param>
		public RequiredPolicyAttribute(string name) : base(name) { ; }

		/// <summary>
		/// Uses the policy configuration utilities to extract the required attribute, 
		/// raising an exception if the attribute is not present.
		/// </summary>
		/// <param name="policyInfo">The XML node containing the policy attribute to
		/// be extracted.</param>
		public override void LoadFromXML(XmlNode policyInfo)
		{
			// Throws when the attribute is absent, which stops the rest of the policy load.
			Value = XmlHelper.GetRequiredAttribute(policyInfo, Name);
		}

		/// <summary>
		/// Uses the attribute class's XmlElement.SetAttribute method to write the XML attribute
		/// to the policy attribute element.
		/// </summary>
		/// <param name="customInfoElement">The element into which the required policy attribute
		/// is to be placed.</param>
		public override void WriteToXML(XmlElement customInfoElement)
		{
			// Writes the value as is, even when empty; the policy writer skips empty values before
			// calling this.
			customInfoElement.SetAttribute(Name, Value);
		}

	}

	/// <summary>
	/// This policy attribute class configures an optional attribute.
	/// </summary>
	public class OptionalPolicyAttribute : PolicyAttributeBase
	{
		/// <summary>
		/// Required constructor that assigns empty string to the default value.
		/// </summary>
		/// <param name="name"></param>
		public OptionalPolicyAttribute(string name) : base(name)
		{
			// With no default given, a missing attribute loads as an empty string.
			m_DefaultValue = string.Empty;
		}

		/// <summary>
		/// Required constructor with default string for validation purposes.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="defaultValue">Default string for validation purposes.</param>
		public OptionalPolicyAttribute(string name, string defaultValue) : base(name) 
		{
			m_DefaultValue = defaultValue;
		}

		private string m_DefaultValue;

		/// <summary>
		/// This method loads a policy attribute from the policy xml element it is passed
		/// and assigns the Value property from the class library from PolicyAttributeBase.
		/// </summary>
		/// <param name="policyInfo">The XML element containing the attribute to be validated.</param>
		public override void LoadFromXML(XmlNode policyInfo)
		{
			// The existence check comes first so that the required-attribute read below cannot
			// throw.
			if (XmlHelper.AttributeExists(policyInfo, Name))
			{
				Value = XmlHelper.GetRequiredAttribute(policyInfo, Name);
			} 
			else
			{
				// The default is stored on load only, so writing XML back produces the attribute
				// even when the file lacked it.
				Value = m_DefaultValue;
			}
		}

		/// <summary>
		/// This method uses the XmlElement.SetAttributeMethod to write the contained 
		/// value of the class as an attribute in the policy attribute element specified.
		/// </summary>
		/// <param name="customInfoElement">The element to have the optional policy attribute 
		/// assigned to it as an attribute.</param>
		public override void WriteToXML(XmlElement customInfoElement)
		{
			// Skips only null; an empty value is written as an empty attribute.
			if (Value != null)
			{
				customInfoElement.SetAttribute(Name, Value);
			}
		}

	}
}
