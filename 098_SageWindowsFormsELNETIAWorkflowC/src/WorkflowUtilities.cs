/*
 * Builds message XML strings for the shell and opens embedded page resources chosen by the current
 * thread's culture. Both message builders create a MessageTypeDescriptor for a fixed message type,
 * set its ExtendedXml to the caller's task XML, and return its Xml. The resource lookup puts a
 * fixed location prefix before a folder and the file name. It uses the en-AU or en-CA folder only
 * when the thread culture name matches exactly and that localized resource is embedded; in every
 * other case it uses the default folder. The culture is read at each call, so the same file can
 * resolve differently on threads with different cultures.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
    /// <summary>
    /// Utilities related to getting resources, compiling messages, etc.
    /// </summary>
    public class WorkflowUtilities
    {
        // Default resource folder
        private const string DEFAULT_RESOURCE_FOLDER = "Resources.";

        // Australian resource folder
        private const string EN_AU_RESOURCE_FOLDER = "Resources_EN_AU.";
               
        /// <summary>
        /// This prefix starts every manifest name looked up here; each folder constant ends in a
        /// dot so that simple concatenation yields a dotted resource name.
        /// </summary>
        private const string RESOURCE_LOCATION = "Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowPages.";
        private const string ENGLISH_AUSTRALIA = "en-AU";

		// Canadian resource folder
        private const string EN_CA_RESOURCE_FOLDER = "Resources_EN_CA.";
        private const string ENGLISH_CANADA = "en-CA";

        /// <summary>
        /// Return the Xml for message EXECUTE_TASK_FROM_PROVIDER.
        /// </summary>
        /// <param name="sProviderFile"></param>
        /// <param name="sTaskID"></param>
        public static string CreateExecuteTaskFromProviderMessage(string sProviderFile, string sTaskID)
        {
            // Values are placed between single quotes as given, for example
            // Provider='AdditionalTools.acx' with the clicked task's ID.
            return CreateExecuteTaskFromProviderMessage("<TaskInfo Provider='" + sProviderFile + "' TaskID='" + sTaskID + "'/>");
        }

        /// <summary>
        /// Return the Xml for message EXECUTE_TASK_FROM_PROVIDER.
        /// </summary>
        /// <param name="sProviderTaskXml"></param>
        public static string CreateExecuteTaskFromProviderMessage(string sProviderTaskXml)
        {
            // The message type name is fixed; only the extended XML carried with it varies per
            // call.
            Sage.Messaging.IMessageTypeDescriptor objMessageTypeDescriptor = new Sage.Messaging.MessageTypeDescriptor("EXECUTE_TASK_FROM_PROVIDER");
            objMessageTypeDescriptor.ExtendedXml = sProviderTaskXml;

            return objMessageTypeDescriptor.Xml;
        }

        /// <summary>
        /// Return the Xml for message EXECUTE_TASK.
        /// </summary>
        /// <param name="sTaskXml"></param>
        public static string CreateExecuteTaskMessage(string sTaskXml)
        {
            // This follows the same pattern as the provider form, but the caller supplies the
            // whole task XML under the EXECUTE_TASK type.
            Sage.Messaging.IMessageTypeDescriptor objMessageTypeDescriptor = new Sage.Messaging.MessageTypeDescriptor("EXECUTE_TASK");
            objMessageTypeDescriptor.ExtendedXml = sTaskXml;

            return objMessageTypeDescriptor.Xml;
        }

        /// <summary>
        /// The default folder is not checked for existence, so a missing file yields the null
        /// result of GetManifestResourceStream.
        /// </summary>
        public static Stream GetWorkflowPageResourceStream(Assembly assembly, string sResourceFile)
        {
            // The full manifest name is location, then folder, then file, for example
            // "Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowPages.Resources.WorkflowCentersIntroParagraph1.rtf".
            return assembly.GetManifestResourceStream(WorkflowUtilities.RESOURCE_LOCATION + _LocalizedResourceFolder(assembly, sResourceFile));
        }

        private static string _LocalizedResourceFolder(Assembly assembly, string sResourceFile)
        {
            // Australia is tested first. An en-AU culture without an Australian file falls through
            // to the default folder, because the Canadian test requires en-CA.
            if (_AussieThreadAndResource(assembly, sResourceFile) == true)
            {
                return WorkflowUtilities.EN_AU_RESOURCE_FOLDER + sResourceFile;
            }
			else if (_CanadianThreadAndResource(assembly, sResourceFile) == true)
            {
                return WorkflowUtilities.EN_CA_RESOURCE_FOLDER + sResourceFile;
            }
            else
			{
                return WorkflowUtilities.DEFAULT_RESOURCE_FOLDER + sResourceFile;
			}
        }

        private static bool _AussieThreadAndResource(Assembly assembly, string sResourceFile)
        {
            bool bReturnValue = false;

            // This is an exact string match on the culture name, so cultures such as "en" or
            // "en-NZ" go to the default folder.
            if (Thread.CurrentThread.CurrentCulture.Name.Equals(WorkflowUtilities.ENGLISH_AUSTRALIA) == true)
            {
                // GetManifestResourceInfo returns null when no resource of that name is embedded,
                // so this tests for existence without opening a stream.
                ManifestResourceInfo objManifestResourceInfo = assembly.GetManifestResourceInfo(WorkflowUtilities.RESOURCE_LOCATION + WorkflowUtilities.EN_AU_RESOURCE_FOLDER  + sResourceFile);
                if (objManifestResourceInfo != null)
                {
                    bReturnValue = true;
                }
            }

            return bReturnValue;
        }

        private static bool _CanadianThreadAndResource(Assembly assembly, string sResourceFile)
        {
            bool bReturnValue = false;

            if (Thread.CurrentThread.CurrentCulture.Name.Equals(WorkflowUtilities.ENGLISH_CANADA) == true)
            {
                // This is the same existence test as the Australian one, using the Canadian folder
                // name.
                ManifestResourceInfo objManifestResourceInfo = assembly.GetManifestResourceInfo(WorkflowUtilities.RESOURCE_LOCATION + WorkflowUtilities.EN_CA_RESOURCE_FOLDER  + sResourceFile);
                if (objManifestResourceInfo != null)
                {
                    bReturnValue = true;
                }
            }

            return bReturnValue;
        }
    }
}
