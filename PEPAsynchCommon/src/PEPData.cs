using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PEPAsynchCommon
{
	/// <summary>
	/// One message of the PEP asynchronous uploader, as the plug-ins fill it in.
	/// </summary>
	[ComVisible(true)]
	public class PEPData
	{
		public Dictionary<string, string> CustomEnvironmentFields;

		public Dictionary<string, string> ApplicationDataFields;

		/// <summary>Incoming data of the caller, for the plug-in to read.</summary>
		public string Tag2;

		public string SageIdentityCustomerID;

		public string SageIdentityAtlasID;

		public string SageIdentityUserID;

		public string SageIdentityProductKey;

		/// <summary>When set, the application id the message is uploaded under.</summary>
		public string applicationIDOverride;

		/// <summary>When set, the PEP web service the message is uploaded to.</summary>
		public string PEPURLOverride;
	}
}
