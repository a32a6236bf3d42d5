using System;
using System.Data;
using System.Text;
using Sage.Business.Security;

namespace Sage.Business.Reporting
{
    public class SecurityActivityUpdater
    {
        private const string Reports = "Reports";
        private const string Inquiry = "Inquiry";
        private const string AppAdminDescription = @"Application Administrator";

        public string ApplicationAbbreviation { get; set; }

        public SecurityActivityUpdater(string applicationAbbreviation)
        {
            ApplicationAbbreviation = applicationAbbreviation;
        }
        /// <summary>
        /// Updates the security name of an activity that is of the Activity.ActivityCategory.ObjectName
        /// </summary>
        /// <param name="currentReportName"> Reports Activity names must be unique</param>
        /// <param name="newReportName">Reports Activity names must be unique</param>
        public bool UpdateReport(string currentReportName, string newReportName)
        {
            bool stat = false;
            try
            {
                // Both names are reduced to ASCII first, so they match the stored activity names;
                // any failure yields false.
                stat = UpdateActivity(StripUnicodeCharacters(currentReportName), StripUnicodeCharacters(newReportName), Reports);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.EventLogger.LogException(ex);
            }
            return stat;
        }
        /// <summary>
        /// Updates the security name of an activity that is of the Activity.ActivityCategory.ObjectName
        /// </summary>
        /// <param name="currentInquiryName">Inquiry Activity names must be unique</param>
        /// <param name="newInquiryName">Inquiry Activity names must be unique</param>
        public bool UpdateInquiry(string currentInquiryName, string newInquiryName)
        {
            bool stat = false;
            try
            {
                stat = UpdateActivity(StripUnicodeCharacters(currentInquiryName), StripUnicodeCharacters(newInquiryName), Inquiry);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.EventLogger.LogException(ex);
            }
            return stat;
        }

        ///Update only works on Activity names that are in the form of AB_##### where the name has nothing appended by the user or environment
        ///This is due to working around existing data/code and lack of discrete markers (Folder Names) that can be used to identify Report Groups,Inquiry Groups, and Tasks
        private bool UpdateActivity(string origTaskName, string newTaskName, string entityName)
        {
            if (string.IsNullOrEmpty(origTaskName))
                throw new ArgumentNullException("origTaskName");
            if (string.IsNullOrEmpty(newTaskName))
                throw new ArgumentNullException("newTaskName");
            if (string.IsNullOrEmpty(entityName))
                throw new ArgumentNullException("entityName");

            bool stat = true;

            try
            {
                ActivityServices activitySvcs = new ActivityServices() { SessionInfo = SecuritySetup.RetrieveSession() };

                // The name is built from application, category and task, so the rename keeps the
                // same category prefix.
                var newActivityName = SecuritySynchronizer.ActivityName(ApplicationAbbreviation, entityName, newTaskName);
                // Loads the existing activity into CachedActivity; the calls below edit that
                // cached record.
                activitySvcs.GetActivityByName( SecuritySynchronizer.ActivityName(ApplicationAbbreviation, entityName, origTaskName));

                ActivityCategoryServices activityCategorySvcs = new ActivityCategoryServices() { SessionInfo = SecuritySetup.RetrieveSession() };

                DataTable dataTable = activitySvcs.CachedActivityCategories;
                // Uses the first cached category row only; an empty table throws and the method
                // returns false.
                object obj = dataTable.Rows[0]["SASACCI"];

                activityCategorySvcs.GetActivityCategory(obj.ToString());

                activitySvcs.CachedActivity.ActivityName = newActivityName;
                activitySvcs.CachedActivity.Description = newActivityName;
                activitySvcs.CachedActivity.DisplayName = newTaskName;

                activityCategorySvcs.CachedActivityCategory.ActivityCategoryName = newActivityName;
                activityCategorySvcs.CachedActivityCategory.Description = newActivityName;
                activityCategorySvcs.CachedActivityCategory.DisplayName = newTaskName;
                // The category is saved before the activity; a failure between the two saves
                // leaves the category renamed but the activity not.
                activityCategorySvcs.SaveActivityCategory();
                activitySvcs.SaveActivity();

                activityCategorySvcs = null;
                activitySvcs = null;
            }
            catch (Exception ex)
            {
                stat = false;
                Sage.Diagnostics.EventLogger.LogException(ex);
            }

            return stat;
        }

        private static string StripUnicodeCharacters(string input)
        {
            // Characters outside ASCII are dropped rather than replaced, e.g. "Café" becomes
            // "Caf"; a name made only of such characters becomes empty and UpdateActivity then
            // throws.
            string stripped = Encoding.ASCII.GetString(Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding(Encoding.ASCII.EncodingName, new EncoderReplacementFallback(string.Empty), new DecoderExceptionFallback()), Encoding.UTF8.GetBytes(input)));

            return stripped;
        }
    }
}
