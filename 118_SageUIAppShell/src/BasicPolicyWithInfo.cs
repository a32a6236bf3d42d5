using System;
using System.Collections;
using System.Xml;

using Sage.Xml;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Helper class for policies to use.  This provides a way for derived classes to include an
	/// element with sub-element and attribute data.  The element and sub-element configuration
	/// is performed in the constructor for the derived class, and the extraction of the element
	/// and async-element data is performed in DoInitializeFromXml.
	/// </summary>
	/// <remarks>
	/// This class provides a library of ready-to-use methods that validate policy attributes given 
	/// a policy element name (old implementation detail) as well as a class that writes
	/// the policy element and the sub-elements that this class configures.  It provides
	/// these services in a way that requires little effort or programming savvy on the
	/// part of the policy developer.
	/// 
	/// To understand the function of this class, it is necessary to understand how
	/// policies are persisted to XML.  A policy element is written as an element with
	/// several predefined items.  These tell the policy management code how to load
	/// and configure the policy object.  Within the policy element, there is another
	/// element, named PolicyInfo.  This contains an element that is specific to the policy
	/// and designed for use by the policy developer.  These elements may be simple or
	/// complex in design.  Their attributes can be added to the PolicyInfo element.
	/// XML attributes have two states, they exist or they do not exist.  This means
	/// that there are really two types of attributes, those that must exist and those
	/// that you have no idea whether they will exist, as set by a developer (default vs. 
	/// validation requiring attributes).  This class encapsulates the write and read
	/// operations required to place those optional and required attributes into the
	/// policy element.
	/// 
	/// When implementing a policy with this class, the derived class must implement
	/// two required methods, defined by the BasePolicy class:
	/// DoGenerateXml - defined the output file content
	/// PolicyValue - defines the value of the policy.
	/// 
	/// Required and optional policies are handled by describing required and optional
	/// policy attributes as part of the construction of the derived class.  Any number
	/// of required and optional attributes may be described.  These attributes are
	/// tracked in an internal ArrayList collection, and a set of three methods allows
	/// the priginal XML data to be  extracted, plus a method allows the XML data to be 
	/// written from the derived class, as required by the DoGenerateXml method.  Instance
	/// attributes track policy character data.  Policy processing methods described
	/// in the methods section are used to validate, extract, and write the XML given
	/// the policy element names that the class is configured to describe.
	/// 
	/// The initialization method, DoInitializeFromXml, extracts the data from the XML
	/// string into the object instance attributes, using the feature of this this
	/// class's method.  This way, data is available to the object as long as the policy
	/// object lives.
	/// 
	/// The derived class has to do very little work to create these complex policies,
	/// everything is handled by this base class's methods.
	/// </remarks>
	public abstract class BasicPolicyWithInfo : BasePolicy
	{
		#region constructor

		/// <summary>
		/// Required constructor for creating classes and policy element names
		/// </summary>
		/// <param name="elementName">The element name of the policy element information to
		/// be written into the policy element as the PolicyInfo element.</param>
		/// <remarks>
		/// This constructor creates a policy information class, and requires that
		/// the elementName provided is the name of the element that contains the
		/// policy element data.  This policy might contain sub elements and other
		/// attribute policy elements as required.  This policy library provides base
		/// class methods in this class and in BasePolicy that minimize the work
		/// required to write to and extract data from policy elements.
		/// 
		/// To use this library, follow these steps:
		/// 1) Create the xml information for this controller.  Use the template
		/// at the end of this code file.
		/// 2) Create the policy controller and:
		/// 2a) Inherit from BasicPolicyWithInfo (this class).
		/// 2b) Call the base class in your constructor: base("element name")
		/// 2c) Define your policy attributes in your constructor using the following
		/// 	code sample:
		///		public SamplePolicyWithInfo() : base(elementName)
		/// {
		/// // element is required
		/// m_SolvinorTaskIDPolicyIdx = AttributeList.Add(new RequiredPolicyAttribute(SOLVINORTASKID_ATTRIBUTE));
		/// // optional attribute
		/// m_TaskNamePolicyIdx = AttributeList.Add(new OptionalPolicyAttribute(TASKNAME_ATTRIBUTE, TASK_DEFAULT_NAME));
		/// }
		/// 3) Override the method
		///		public override void DoInitializeFromXml(IAppShell appshell, string xmlInfo)
		///	use the following sample code:
		///		{
		///			base.DoInitializeFromXml(appshell, xmlInfo);
		///			m_SolvinorTaskID = 
		///				((PolicyAttributeBase) AttributeList[m_SolvinorTaskIDPolicyIdx]).Value;
		///		}
		/// </remarks>
		public BasicPolicyWithInfo(string elementName)
		{
			// This name is searched anywhere in the loaded XML and also written as the child of
			// PolicyInfo, so both sides must agree.
			m_PolicyInfoElement = elementName;
		}


		#endregion

		#region policy attributes and a new ArrayList for
		/// <summary>
		/// Holds the PolicyAttributeBase derived objects that configure and validate
		/// policy attributes.
		/// </summary>
		/// <seealso cref="PolicyAttributeBase"/>
		public ArrayList AttributeList
		{
			// Derived constructors add attributes here and keep the returned indexes; items must
			// derive from PolicyAttributeBase or the loops below fail on the cast.
			get { return m_PolicyInfoAttributes; }
		}

		#endregion

		#region Overrides - xml init and xml generation for the policy

		/// <summary>
		/// An implementation of the base class mechanism for operating the policy on 
		/// the host task.
		/// </summary>
		/// <param name="appshell">The host app shell that will host the task</param>
		/// <param name="xmlInfo">The entire policy node to be used to configure this
		/// object.</param>
		/// <remarks>This method will verify that there have been attributes initialized
		/// into the attribute list via a constructor, and will then validate the policy 
		/// xml against the method that were implemented in the controller object's 
		/// constructor.  You need to understand that you can't have a polic validation 
		/// test unless there are policies defined in your constructor and initialized
		/// into this class library as the policy attribute objects.</remarks>
		public override void DoInitializeFromXml( IAppShell appshell, string xmlInfo )
		{
			// Initialize runs before any checks, so the shell is set even when the XML proves
			// invalid.
			Initialize( appshell );
			// At least one attribute must be registered by the constructor before XML can be
			// loaded.
			if ( m_PolicyInfoAttributes.Count == 0 )
			{
				// this is really a failed contract here, to be free of this exception, the
				// class library would have to make an intelligent guess about whether this
				// policy is being *used* or is just being *initialized*.
				throw new Exception(Strings.YouMustProvidePolicyAttributes);
			}
			XmlDocument xmlPolicyInfo = new XmlDocument();
			// LoadXml throws on malformed or empty text, so null or empty info never reaches the
			// node search.
			xmlPolicyInfo.LoadXml( xmlInfo );
			XmlNode policyNode;
			// The "//" search takes the first element with that name at any depth, whether or not
			// it sits inside PolicyInfo.
			if ((policyNode = xmlPolicyInfo.SelectSingleNode( "//"+m_PolicyInfoElement)) == null )
			{
				string errstr = String.Format(Strings.MissingPolicyInformationNodeRequiredFormat, 
					m_PolicyInfoElement);
				throw new ArgumentException(errstr, "xmlPolicyInfo");
			}
			// Attributes load in the order they were added; a required attribute that is absent
			// throws, and attributes before it keep their new values.
			foreach ( PolicyAttributeBase constraint in m_PolicyInfoAttributes )
			{
				constraint.LoadFromXML( policyNode );
			}
		}


		/// <summary>
		/// Generates the policy xml after all of the policy objects have been operated
		/// on and are being written back to the policy node to be saved to disk.
		/// </summary>
		/// <returns>The string form of the xml document representing the policy node.</returns>
		/// <remarks>Note that this will generate an xml document, but not a file.</remarks>
		protected override string DoGenerateXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode root = GeneratePolicyXmlNode(doc);
			// this is called PolicyInfo and it is required
			XmlElement policyNode = doc.CreateElement(BaseTask.POLICY_INFO_ELEMENT);
			root.AppendChild(policyNode);

			XmlElement element = doc.CreateElement(m_PolicyInfoElement);

			//loop through the policies, and if the getter returns true, call write to xml
			foreach (PolicyAttributeBase policy in m_PolicyInfoAttributes)
			{
				// Empty or null values are skipped, so a required attribute with an empty value is
				// not written and the saved XML would then fail to load back.
				if (policy.Value != null && policy.Value.Length > 0)
				{
					policy.WriteToXML(element);
				}
			}
			// The info element is attached after its attributes are set; the order only changes
			// when it joins the document.
			policyNode.AppendChild(element);
			return doc.OuterXml;
		}

		#endregion


		//members
		#region Private members

		/// <summary>
		/// The policy element that is the base element is enclosed in with the
		/// policy information element.  This element isn't required by the policy,
		/// rather the data attributes are required, so any http element name can be
		/// stored here for use by implementations of derived policies.
		/// </summary>
		private string m_PolicyInfoElement;

		/// <summary>
		/// The group of PolicyAttributeBase derived objects that describe the policy element's
		/// required and optional attributes that are going to be validated and/or extracted.
		/// </summary>
		private ArrayList m_PolicyInfoAttributes = new ArrayList();

		#endregion
	
		// Example template.
		// 
		// <EntryPolicies>
		//	<Policy
		//   CodeBase="[BIN]"
		//   Assembly="Sage.UI.Tasks.Policy.Examples"
		//   Type="Sage.UI.Tasks.Policy.SpecificTaskNotActivePolicy"
		//   ActivationType="LocalAssembly">
		//   <PolicyInfo>
		//    <SpecificTaskInfo OtherTask="System.Windows.Forms.NotepadTask" />
		//   </PolicyInfo>
		// 	</Policy>
		// </EntryPolicies>

		//class Policy_Controller
	}
}
