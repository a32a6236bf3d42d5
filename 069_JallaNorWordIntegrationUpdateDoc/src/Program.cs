/*
 * Depending on its arguments, this command-line entry point either records which plug-in DLL
 * handles a document type in the machine registry, or runs a customization pass over a document
 * directory. Main chooses the mode from the argument count and the first argument, and prints
 * usage for anything else. Registry errors are reported on the console instead of being thrown.
 */
using JallaNor.WordDocumentAddinSetupSupport;
using System;

namespace JallaNor.WordIntegration.UpdateDocuments
{
	//:Class
	//---Program-------------------------------------------------------------CSharp--
	class Program
	{
		static void Main(string[] straCommandLineArguments)
		{
			// Both modes take exactly three arguments, so the "/d" test must come first; the
			// comparison is case-sensitive, so "/D" falls through to the customization mode as a
			// manifest filename.
			if ((3 == straCommandLineArguments.Length) && ("/d" == straCommandLineArguments[0]))
			{
				//
				// Create the HKLM\Software\Sage\LS1\WordIntegration registry value
				// for the document type.
				//
				CreateDocumentTypeToDLLFilenameAssociation(straCommandLineArguments[1], straCommandLineArguments[2]);
			} // if
			else if (3 == straCommandLineArguments.Length)
			{
				string strDeploymentManifestFilename = straCommandLineArguments[0];
				string strAssemblyFilename = straCommandLineArguments[1];
				string strDocumentPath = straCommandLineArguments[2];
				Console.WriteLine(string.Format("Deployment Manifest Filename = '{0}'", strDeploymentManifestFilename));
				Console.WriteLine(string.Format("Assembly Filename            = '{0}'", strAssemblyFilename));
				Console.WriteLine(string.Format("Document Directory           = '{0}'", strDocumentPath));
				// The three arguments are forwarded positionally, in the same order the user gave
				// them.
				DocumentCustomizer newDocumentCustomizer = new DocumentCustomizer();
				newDocumentCustomizer.CustomizeDocuments(strDeploymentManifestFilename, strAssemblyFilename, strDocumentPath);
			} // else if
			else
				ShowUsage();
		} // void Main (string[] straCommandLineArguments)

		private static void ShowUsage()
		{
			Console.WriteLine("Usage:");
			Console.WriteLine("JallaNor.WordIntegration.UpdateDocuments.exe /d <Document Type> <System-Specific Plug-In DLL Filename>");
			Console.WriteLine("JallaNor.WordIntegration.UpdateDocuments.exe <Deployment Manifest Filename> <Assembly Filename> <Document Directory>");
		} // void ShowUsage()

		private static void CreateDocumentTypeToDLLFilenameAssociation(string strDocumentType, string strDLLFilename)
		{
			try
			{
				// The top-level key is only opened for writing, never created, so if it is absent
				// this returns null and the next line throws, which the catch below reports.
				using (Microsoft.Win32.RegistryKey registryKeySage = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Sage", true))
				{
					// CreateSubKey opens the subkey if it already exists, so running the tool
					// repeatedly is fine.
					using (Microsoft.Win32.RegistryKey registryKeyLS1 = registryKeySage.CreateSubKey("LS1"))
					{
						using (Microsoft.Win32.RegistryKey registryKeyWordIntegration = registryKeyLS1.CreateSubKey("WordIntegration"))
						{
							// For example, "/d Invoice Plugin.dll" stores a string value named
							// Invoice holding Plugin.dll, replacing any earlier value of that
							// name.
							registryKeyWordIntegration.SetValue(strDocumentType, strDLLFilename);
							Console.WriteLine(string.Format("Document type '{0}' associated with '{1}'.", strDocumentType, strDLLFilename));
						} // using
					} // using
				} // using
			} // try
			catch (Exception objException)
			{
				// Every exception ends here and the method returns normally, so Main finishes as
				// if the association had succeeded.
				Console.WriteLine(string.Format("Could not create registry setting:  {0}", objException.Message));
				Console.WriteLine(string.Format("Check for permissions to full registry path HKLM\\Software\\Sage\\LS1\\WordIntegration and try again."));
			} // catch
		} // void CreateDocumentTypeToDLLFilenameAssociation(string strDocumentType, string strDLLFilename)
	} // class
} // namespace

//---End-of-File---------------------------------------------------------------
