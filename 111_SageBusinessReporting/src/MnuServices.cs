using System;
using System.Collections.Generic;
using System.Diagnostics;
using Sage.Diagnostics;

namespace Sage.Business.Reporting
{
    /// <summary>
    /// This class contains the general services that can be called from the Sage Business.Reports assembly
    /// </summary>
    public class MnuServices
    {
        /// <summary>
        /// This method will go out cleanout the user mnu file for the specified appAbbreviation.
        /// </summary>
        /// <param name="AppAbbreviation">The abbreviation of the application (ie. arv, ap, pm, and pr)</param>
        public static void CleanUserMnuFiles(string AppAbbreviation)
        {
            tsMnuFile tsMnuFileObj = new tsMnuFile();
            string userFileName = tsMnuFileObj.GetUserFileName(AppAbbreviation);
            // Takes the part after the last backslash and upper-cases it, so the name test below
            // ignores the folder and letter case; a path with no backslash is used whole.
            string mnuFileName = userFileName.Substring(userFileName.LastIndexOf(@"\") + 1).ToUpper();

            try
            {
                //Only open up the ones we know about
                if (mnuFileName == @"APUSER.MNU" || mnuFileName == @"PMUSER.MNU" ||
                    mnuFileName == @"PRUSER.MNU" )
                {
                    tsMnuFileObj.OpenCleanClose(userFileName, mnuFileName);
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and swallowed, so callers never see an exception from the
                // cleanup itself.
                EventLogger.WriteMessage(string.Format(@"Unable to open user mnu file for: {0}", AppAbbreviation), ex.Message, MessageType.Error);
            }

        }

        /// <summary>
        /// This method goes out to get the crystal reports used by the app and returns a collection of paths.
        /// </summary>
        /// <returns>Collection of HashSets of the Crystal Report Path and Names found in the .MNU files</returns>
        public static HashSet<string> GetCrystalReportsFromReportMenus()
        {
            HashSet<string> rpt_paths = new HashSet<string>();

            try
            {
                // AB is added as an app that is read even without EIS rights, so its reports are
                // listed anyway.
                MnuDesignProvider provider = new MnuDesignProvider();
                provider.AddNoEISApp(@"AB");
                // Passing true asks for all installed apps, including ones EIS rights would hide.
                IAppDesignInfoCollection[] appDesigns = provider.InstalledDesigns(true);

                foreach (IAppDesignInfoCollection app in appDesigns)
                {
                    foreach (IDesignInfo design in app.DesignInfoCollection)
                    {
                        try
                        {
                            // Only designs of report type 2 are collected; the HashSet drops
                            // duplicate paths shared by several apps.
                            if (2 == design.ReportType)
                            {
                                rpt_paths.Add(design.ReportPath);
                            }
                        }
                        catch (Exception except)
                        {
                            // A bad design is logged at debug level and skipped, so one entry
                            // cannot stop the scan.
                            string sEventErrorFormatString = "Encounterd an issue with adding crystal report " + design.ReportPath + " to HashSet.\n";
                            string sEventViewerMessage = sEventErrorFormatString + except.Message;
                            EventLogger.WriteMessage(@"Sage Menu Services", sEventViewerMessage, MessageType.Debug);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If setup fails, a warning is logged and the set gathered so far, possibly empty,
                // is still returned.
                string sEventErrorFormatString = "Encounterd an issue with creating the objects needed to upgrade the Crystal reports.";
                string sEventViewerMessage = sEventErrorFormatString + ex.Message;
                EventLogger.WriteMessage(@"Sage Menu Services", sEventViewerMessage, MessageType.Warning);
            }

            return rpt_paths;
        }
    }
}
