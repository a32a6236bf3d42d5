/*
 * Reads a job description as XML from the ReportConsoleContext environment variable and, when its
 * Command matches the export command, loads one report, configures it with the company data folder
 * and credentials, and exports one PDF for each listed file. Main creates the file list,
 * GetContextInformation fills the static properties and that list, and ExecuteCommand hands off to
 * ExportReportPDFFiles, which reads the same static state. The first failure stops the run, and
 * its message is written to the console.
 */
namespace VelreLor.ReportConsole
{
    using System;

    using System.Collections.Generic;
    
    using Sage.Business.Reporting;

    using System.Xml.Linq;
    using System.Xml.XPath;
    using System.Windows.Forms;

    class Program
    {
        static void Main(string[] straArguments)
        {
            // Created before the context is read, since GetContextInformation adds each file
            // definition to this list.
            Files = new List<File>();

            // A false result means the context error has already been printed, so nothing else is
            // done.
            if (GetContextInformation())
            {
                string strErrorMessage = "";

                if (!ExecuteCommand(Command, out strErrorMessage))
                {
                    Console.WriteLine(strErrorMessage);
                }
            }
        }

        static bool GetContextInformation()
        {
            bool blnReturnValue = true;

            // An unset variable becomes an empty string, which XDocument.Parse rejects, so the
            // catch below reports it as invalid context.
            ContextInformation = Environment.GetEnvironmentVariable("ReportConsoleContext") ?? "";
            
            try
            {

                XDocument xml = XDocument.Parse(ContextInformation);

                // A missing Context element, Command attribute or child element gives null here,
                // and the resulting exception lands in the catch, rejecting the whole context.
                Command = xml.XPathSelectElement("/Context").Attribute("Command").Value;

                CompanyDataFolder = xml.XPathSelectElement("/Context/CompanyDataFolder").Value;

                UserName = xml.XPathSelectElement("/Context/UserName").Value;

                Password = xml.XPathSelectElement("/Context/Password").Value;

                ReportFilename = xml.XPathSelectElement("/Context/ReportFilename").Value;

                // A missing Files element gives an empty sequence rather than an error, so the
                // export then loads and configures the report but writes no files.
                var xelmFiles = xml.XPathSelectElements("/Context/Files/File");

                foreach (var xelFile in xelmFiles)
                {
                    // Each File needs a Parameters child; without one Element returns null and
                    // this call throws, rejecting the whole context.
                    var xelmParameters = xelFile.Element("Parameters").Elements("Parameter");

                    // Get all of the parameters.
                    //
                    List<Parameter> Parameters = new List<Parameter>();

                    foreach (var xelmParameter in xelmParameters)
                    {
                        Parameter Parameter = new Parameter()
                        {
                            Name = xelmParameter.Attribute("Name").Value,
                            Value = xelmParameter.Attribute("Value").Value
                        };

                        Parameters.Add(Parameter);
                    }

                    // Create a new file definition and add it to the list of files.
                    //
                    File File = new File()
                    {
                        Filename = xelFile.Attribute("Filename").Value,
                        Parameters = Parameters
                    };

                    Files.Add(File);
                }
            }
            catch (Exception)
            {

                Console.WriteLine(Resources.InvalidContextInformationErrorMessage);
                return false;
            }

            return blnReturnValue;
        }


        private static bool ExecuteCommand(string strCommand, out string strErrorMessage)
        {
            bool blnReturnValue;

            // Only the export command is recognised; anything else, including an empty Command,
            // produces the invalid command message.
            if (strCommand == Resources.ExportPDFCommand)
            {
                blnReturnValue = ExportReportPDFFiles(out strErrorMessage);
            }
            else
            {
                // Unknown Command.
                //
                strErrorMessage = string.Format(Resources.InvalidCommandErrorFormat, Command);
                blnReturnValue = false;
            }
            
            
            return blnReturnValue;
        }

        /// <summary>
        /// Returns true only when every file was exported; the first failure ends the loop, so PDFs
        /// written for earlier files stay on disk.
        /// </summary>
        static bool ExportReportPDFFiles(out string strErrorMessage)
        {
            AnimatedProgressForm Form = new AnimatedProgressForm(@"Creating PDF attachments...");
            Form.Show();
            
            strErrorMessage = "";
            Sage.Business.Reporting.Report obRpt = new Report();
  
            // A report that fails to load skips all exports and goes to the invalid report message
            // below.
            if (obRpt.Load(ReportFilename))
            {

                try
                {
                    obRpt.Configure(CompanyDataFolder, UserName, Password);
                }
                catch (Exception e)
                {
                    strErrorMessage = string.Format(Resources.CouldNotInitializeReportErrorFormat, ReportFilename, e.Message);
                    return false;
                }

                foreach (var oFile in Files)
                {
                    // One report object serves every file, so each file's parameters are set on it
                    // just before that file's export; a file with two parameters makes two calls,
                    // then one export.
                    foreach (var oParameter in oFile.Parameters)
                    {
                        try
                        {
                            obRpt.Parameters.SetParameterValue(oParameter.Name, oParameter.Value);
                        }
                        catch (Exception e)
                        {

                            strErrorMessage = string.Format(Resources.CouldNotSetReportParameterErrorFormat, oParameter.Name, ReportFilename, e.Message);
                            return false;
                        }
                    }

                    try
                    {
                        // The output path is the Filename attribute taken from that file's entry
                        // in the context.
                        obRpt.Export(ReportPrintOptions.ExportFormat.SAGE_EXPORT_PDF, oFile.Filename);
                    }
                    catch (Exception e)
                    {

                        strErrorMessage = string.Format(Resources.CouldNotExportPDFFileErrorFormat, oFile.Filename, ReportFilename, e.Message);
                        return false;
                    }
                                                
                }
                
            }
            else
            {
                strErrorMessage = string.Format(Resources.InvalidReportErrorFormat, ReportFilename);
                return false;
            }


          
            return true;
        }

        static string ContextInformation { get; set; }
        static string Command { get; set; }
        static string CompanyDataFolder { get; set; }
        static string UserName { get; set; }
        static string Password { get; set; }
        static string ReportFilename { get; set; }
        static List<File> Files { get; set; }
        
    }

    /// <summary>
    /// Holds one Name and Value pair read from a Parameter element's attributes, later passed to
    /// the report by name.
    /// </summary>
    class Parameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
