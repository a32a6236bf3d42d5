using System.Runtime.InteropServices;

namespace PEPAsynchCommon
{
	/// <summary>
	/// A plug-in of the PEP asynchronous uploader: it adds its data to a message before the upload and
	/// hears the upload's result.
	/// </summary>
	[ComVisible(true)]
	public interface IPEPAsynchronousPluginInterface
	{
		string CommandID();

		string ApplicationID();

		/// <summary>Adds the plug-in's data to the message; false means nothing is to be uploaded.</summary>
		bool SupplementData(PEPData pd);

		void PostUploadCallback(string status);
	}
}
