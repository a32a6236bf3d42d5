using System;
using System.Xml;

using Sage.Xml;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The purpose of this class is to provide a simple policy object that has no
	/// special requirements.  Policy objects that need to deal with additional states
	/// or settings should derive from BasePolicy.
	/// </summary>
	public abstract class BasicPolicy : BasePolicy
	{
		
		#region Constructor and Clone(ITaskPolicy)

		/// <summary>
		/// Default constructor
		/// </summary>
		public BasicPolicy()
		{
		}

		#endregion Constructor and Clone(ITaskPolicy)

		#region DoInitializeFromXml

		/// <summary>
		/// This method initializes the task policy based upon its own options in the given xml string.
		/// </summary>
		/// <param name="appshell">App shell that will host the task</param>
		/// <param name="xmlInfo">This is the xml that was returned from the policy
		/// object on a creation of a GenerateTaskPolicyInfo() call.  It has all of
		/// the policy specific items in it</param>
		/// <remarks>This method is called from Configuration's InitializeFromPolicy</remarks>
		public override void DoInitializeFromXml(IAppShell appshell, string xmlInfo)
		{
			// The app shell is stored through Initialize before validation, so a call that then
			// throws still leaves the policy initialized.
			Initialize(appshell);

			// A basic policy takes no PolicyInfo data; any non-empty info is rejected so the data
			// is not silently dropped.
			if (xmlInfo != null && xmlInfo != String.Empty)
			{
				throw new ArgumentException(Strings.UseBasePolicyWithInfoInstead);
			}
		}

		#endregion DoInitializeFromXml
	
		#region DoGenerateXml

		/// <summary>
		/// Used by BasePolicy to allow derived classes to generate their own xml.
		/// This is used by BasePolicy to implement the Xml property.
		/// </summary>
		/// <returns>The task policy's Xml</returns>
		protected override string DoGenerateXml()
		{
			XmlDocument doc = new XmlDocument();
			GeneratePolicyXmlNode(doc);
			// The output holds only the standard policy element, with no PolicyInfo child.
			return doc.OuterXml;		
		}
	
		#endregion DoGenerateXml
		//class BasicPolicy
	}

}
