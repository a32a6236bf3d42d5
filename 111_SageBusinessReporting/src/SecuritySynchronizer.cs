// SecuritySynchronizer.cs
//
// Contains code to synchronize the list of Report/Inquiries as known by AI-S to
// the ASBS Activity Security manager. If any new Report/Inquiry exists, add
// security entries for them. Specifically the following items must be updated:
//
// Add a row to the Activity table
// Add a row to the ActivityCategory table
// Add row(s) to the CategoryActivity table
//
// NOTE:
//
// Normally this SHOULD NOT be done during a software install because data directories are
// not always present. The same can be said for the MAS500 Window register function.
// This causes a synchronization to occur when the first Report/Inquiry item is executed 
// after it is opened within AI-S.  There is no real way around this unless you force the
// user to log in with a User ID that is not allowed use Report/Inquiry window at all.
// 
//

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text.RegularExpressions;

using Sage.Business.AOF;
using Sage.Business.Security;

namespace Sage.Business.Reporting
{
/// <summary>
/// class to handle all the details of updating the ASBS to show the list of Reports and
/// Inquiries known to AI-S. This class contains function to directly update data rows in data tables
/// and once done the code in ToolsHandler is responsible for completing the transactions.
/// </summary>
public class SecuritySynchronizer
{
	/// <summary>
	/// Function to build a list of AI-S Inquiry item, compare it to the list of Inquiry
	/// Reports originally in the Activity Security Manager and makes sure all AI-S entries
	/// exist as ASBS entries.
	/// </summary>
	public static void SynchronizeInquiries(string sAppAbbr)
	{
        if (string.IsNullOrEmpty(sAppAbbr))
            return;

        //get all security ids to use to create/update items
        IEntityService ies = GetEntityService();

        DataTable dtActivities = GetActivities(ies);

        DataTable dtActivityCategories = GetActivityCategories(ies);
        int iRunningLeftNumber = Sage.Business.Reporting.SecuritySynchronizer.NextLeftNum(
            dtActivityCategories);
        string sParentCategoryId = InquiriesCategoryId(sAppAbbr);
        // hide any existing activity categories for this parent
        HideExistingCategories(sParentCategoryId, dtActivityCategories);

        //Get list of inquiries
        InqDesignProvider idpInq = new InqDesignProvider();
        idpInq.AddNoEISApp("AB");
        idpInq.AddNoEISApp("FS");
        IDesignInfoCollection idic = idpInq.DesignsFromAppAbbreviation(sAppAbbr);
        
        StringCollection scInquiries = CreateActivities(
			dtActivities, dtActivityCategories, sAppAbbr, idic,
			5010, "Inquiry", sParentCategoryId, ref iRunningLeftNumber);

        // Activities and categories must be saved before the hidden categories are deleted and
        // before associations are built, since those steps read stored rows through fresh entity
        // services.
        ies.UpdateEntity(dtActivities.DataSet);
		ies.UpdateEntity(dtActivityCategories.DataSet);

        Sage.Business.Security.SecurityServices.ForceCacheRefresh();

		//remove any of the bogus categories that were hidden to allow the regular
		//ones to be created without conflict
		DeleteHiddenActivityCategory(sParentCategoryId);

        //create associations from the created activities to the parent nodes
        DataTable dtCategoryActivities = CategoryActivityRelationClass.GetAssociations(ies);
        // Only activities created in this run are associated; matched existing activities return
        // an empty name and are skipped.
        AssociateActivities(dtActivities, dtActivityCategories, dtCategoryActivities, scInquiries);

        ies.UpdateEntity(dtCategoryActivities.DataSet);

        // Left/right numbers are recomputed for the whole reports and inquiries tree after the
        // inserts, replacing the provisional running numbers.
        RecomputeActivityCategories();

        // Associate Application Administrator role to all new activities
        string sAdminRoleId = ApplicationAdminId();

        RoleActivityRelationClass farRoleActivities = new RoleActivityRelationClass();
        farRoleActivities.SetEntityService(ies);

        DataTable dtRoleActivities = farRoleActivities.GetAssociations(sAdminRoleId);

        RoleCategoryRelationClass farRoleCategories = new RoleCategoryRelationClass();
        farRoleCategories.SetEntityService(ies);

        DataTable dtRoleCategories = farRoleCategories.GetAssociations(sAdminRoleId);

        AssociateAdministrator(sAdminRoleId, dtActivities, dtRoleActivities,
            dtActivityCategories, dtRoleCategories, scInquiries);

        ies.UpdateEntity(dtRoleActivities.DataSet);
        ies.UpdateEntity(dtRoleCategories.DataSet);

        // forcing cache refresh will also reset the activity counter.
        Sage.Business.Security.SecurityServices.ForceCacheRefresh();

	}

	/// <summary>
	/// Synchronizes report for the given application name.
	/// </summary>
	/// <param name="sAppAbbr"></param>
	public static void SynchronizeReports(string sAppAbbr)
	{
        if (string.IsNullOrEmpty(sAppAbbr))
            return;

        IEntityService ies = GetEntityService();

		DataTable dtActivities = GetActivities(ies);

        DataTable dtActivityCategories = GetActivityCategories(ies);
        int iRunningLeftNumber = NextLeftNum(dtActivityCategories);
        string sParentCategoryId = ReportsCategoryId(sAppAbbr);
        // hide any existing activity categories for this parent
        HideExistingCategories(sParentCategoryId, dtActivityCategories);

        //Get list of menus
        MnuDesignProvider mdpInq = new MnuDesignProvider();
        mdpInq.AddNoEISApp("AB");
        IDesignInfoCollection idic = mdpInq.DesignsFromAppAbbreviation(sAppAbbr);

		StringCollection scReports = CreateActivities(
			dtActivities, dtActivityCategories, sAppAbbr, idic,
			6010, "Reports", sParentCategoryId, ref iRunningLeftNumber);

		//reports do not have a company association so just update the activity tables
		ies.UpdateEntity(dtActivities.DataSet);
		ies.UpdateEntity(dtActivityCategories.DataSet);

        Sage.Business.Security.SecurityServices.ForceCacheRefresh();

		//remove any of the bogus categories that were hidden to allow the regular
		//ones to be created without conflict
		DeleteHiddenActivityCategory(sParentCategoryId);

		//create associations from the created activities to the parent nodes
		DataTable dtCategoryActivities = CategoryActivityRelationClass.GetAssociations(ies);
		AssociateActivities(dtActivities, dtActivityCategories, dtCategoryActivities, scReports);

		ies.UpdateEntity(dtCategoryActivities.DataSet);

        RecomputeActivityCategories();

        // Associate Application Administrator role to all new activities
        string sAdminRoleId = ApplicationAdminId();

        RoleActivityRelationClass farRoleActivities = new RoleActivityRelationClass();
        farRoleActivities.SetEntityService(ies);

        DataTable dtRoleActivities = farRoleActivities.GetAssociations(sAdminRoleId);

        RoleCategoryRelationClass farRoleCategories = new RoleCategoryRelationClass();
        farRoleCategories.SetEntityService(ies);

        DataTable dtRoleCategories = farRoleCategories.GetAssociations(sAdminRoleId);

        AssociateAdministrator(sAdminRoleId, dtActivities, dtRoleActivities,
            dtActivityCategories, dtRoleCategories, scReports);

        ies.UpdateEntity(dtRoleActivities.DataSet);
        ies.UpdateEntity(dtRoleCategories.DataSet);

        // forcing cache refresh will also reset the activity counter.
        Sage.Business.Security.SecurityServices.ForceCacheRefresh();

	}

	/// <summary>
	/// Function to build a list of AI-S report item, compare it to the list of report Reports
	/// originally in the Activity Security Manager and makes sure all AI-S entries
	/// exist as ASBS entries.
	/// </summary>
	public static void SynchronizeReports()
	{
        IEntityService ies = GetEntityService();

        DataTable dtActivities = GetActivities(ies);

        DataTable dtActivityCategories = GetActivityCategories(ies);
        int iRunningLeftNumber = NextLeftNum(dtActivityCategories);
        List<StringCollection> lscActivityCategories = new List<StringCollection>();

        //Get list of menus
        MnuDesignProvider mdpInq = new MnuDesignProvider();
        mdpInq.AddNoEISApp("AB");
        
		IAppDesignInfoCollection[] iadic = mdpInq.InstalledDesigns(true);
        // One parent category id is kept per installed application so the hidden categories of
        // each can be deleted after the single save.
        string[] sParentCategoryIds = new string[iadic.GetLength(0)];
        int i = 0;
        foreach (IAppDesignInfoCollection adic in iadic)
        {
            string sParentCategoryId = ReportsCategoryId(adic.AppAbbrev);
            sParentCategoryIds[i++] = sParentCategoryId;
            // hide any existing activity categories for this parent
            HideExistingCategories(sParentCategoryId, dtActivityCategories);
            // The running left number is shared across all applications so their provisional
            // numbers do not overlap.
            lscActivityCategories.Add(CreateActivities(
                dtActivities, dtActivityCategories, adic.AppAbbrev, adic.DesignInfoCollection,
                6010, "Reports", sParentCategoryId, ref iRunningLeftNumber));
        }

        //reports do not have a company association so just update the activity tables
        ies.UpdateEntity(dtActivities.DataSet);
		ies.UpdateEntity(dtActivityCategories.DataSet);

        Sage.Business.Security.SecurityServices.ForceCacheRefresh();

        foreach (string s in sParentCategoryIds)
        {
            //remove any of the bogus categories that were hidden to allow the regular
            //ones to be created without conflict
            DeleteHiddenActivityCategory(s);
        }

        //create associations from the created activities to the parent nodes
        DataTable dtCategoryActivities = CategoryActivityRelationClass.GetAssociations(ies);
        foreach (StringCollection sc in lscActivityCategories)
            AssociateActivities(dtActivities, dtActivityCategories, dtCategoryActivities, sc);

        ies.UpdateEntity(dtCategoryActivities.DataSet);

        RecomputeActivityCategories();

        // Associate Application Administrator role to all new activities
        string sAdminRoleId = ApplicationAdminId();

        RoleActivityRelationClass farRoleActivities = new RoleActivityRelationClass();
        farRoleActivities.SetEntityService(ies);

        DataTable dtRoleActivities = farRoleActivities.GetAssociations(sAdminRoleId);

        RoleCategoryRelationClass farRoleCategories = new RoleCategoryRelationClass();
        farRoleCategories.SetEntityService(ies);

        DataTable dtRoleCategories = farRoleCategories.GetAssociations(sAdminRoleId);
        foreach (StringCollection sc in lscActivityCategories)
        {
            AssociateAdministrator(sAdminRoleId, dtActivities, dtRoleActivities,
                dtActivityCategories, dtRoleCategories, sc);
        }
        ies.UpdateEntity(dtRoleActivities.DataSet);
        ies.UpdateEntity(dtRoleCategories.DataSet);

        // forcing cache refresh will also reset the activity counter.
        Sage.Business.Security.SecurityServices.ForceCacheRefresh();

	}

	/// <summary>
	/// Function to build a list of AI-S Inquiry item, compare it to the list of Inquiry
	/// Reports originally in the Activity Security Manager and makes sure all AI-S entries
	/// exist as ASBS entries.
	/// </summary>
	public static void SynchronizeInquiries()
	{
        IEntityService ies = GetEntityService();

        DataTable dtActivities = GetActivities(ies);

        DataTable dtActivityCategories = GetActivityCategories(ies);
        int iRunningLeftNumber = NextLeftNum(dtActivityCategories);
        List<StringCollection> lscActivityCategories = new List<StringCollection>();

		//Get list of inquiries
		InqDesignProvider idpInq = new InqDesignProvider();
        idpInq.AddNoEISApp("AB");
        idpInq.AddNoEISApp("FS");

        IAppDesignInfoCollection[] iadic = idpInq.InstalledDesigns(true);
        string[] sParentCategoryIds = new string[iadic.GetLength(0)];
        int i = 0;
        foreach (IAppDesignInfoCollection adic in iadic)
        {
            string sParentCategoryId = InquiriesCategoryId(adic.AppAbbrev);
            sParentCategoryIds[i++] = sParentCategoryId;
            // hide any existing activity categories for this parent
            HideExistingCategories(sParentCategoryId, dtActivityCategories);
            lscActivityCategories.Add(CreateActivities(
                dtActivities, dtActivityCategories, adic.AppAbbrev, adic.DesignInfoCollection,
				5010, "Inquiry", sParentCategoryId, ref iRunningLeftNumber));
        }

        ies.UpdateEntity(dtActivities.DataSet);
		ies.UpdateEntity(dtActivityCategories.DataSet);

        Sage.Business.Security.SecurityServices.ForceCacheRefresh();

        foreach (string s in sParentCategoryIds)
        {
            //remove any of the bogus categories that were hidden to allow the regular
            //ones to be created without conflict
            DeleteHiddenActivityCategory(s);
        }

        //create associations from the created activities to the parent nodes
        DataTable dtCategoryActivities = CategoryActivityRelationClass.GetAssociations(ies);
        foreach (StringCollection sc in lscActivityCategories)
            AssociateActivities(dtActivities, dtActivityCategories, dtCategoryActivities, sc);

        ies.UpdateEntity(dtCategoryActivities.DataSet);

        RecomputeActivityCategories();

        // Associate Application Administrator role to all new activities
        string sAdminRoleId = ApplicationAdminId();

        RoleActivityRelationClass farRoleActivities = new RoleActivityRelationClass();
        farRoleActivities.SetEntityService(ies);

        DataTable dtRoleActivities = farRoleActivities.GetAssociations(sAdminRoleId);

        RoleCategoryRelationClass farRoleCategories = new RoleCategoryRelationClass();
        farRoleCategories.SetEntityService(ies);

        DataTable dtRoleCategories = farRoleCategories.GetAssociations(sAdminRoleId);
        foreach (StringCollection sc in lscActivityCategories)
        {
            AssociateAdministrator(sAdminRoleId, dtActivities, dtRoleActivities,
                dtActivityCategories, dtRoleCategories, sc);
        }
        ies.UpdateEntity(dtRoleActivities.DataSet);
        ies.UpdateEntity(dtRoleCategories.DataSet);

        // forcing cache refresh will also reset the activity counter.
        Sage.Business.Security.SecurityServices.ForceCacheRefresh();

	}

	#region Support Functions

	/// <summary>
	/// Returns current entity service.  It will create an Entity Service if it doesn't
	/// already exist.
	/// </summary>
    internal static IEntityService GetEntityService()
    {
        return EntityServiceFactory.Create(SessionFactoryLoader.GetSession());
    }

    internal static DataTable GetActivities(IEntityService ies)
    {
        return ActivityClass.GetActivities(ies);
    }

    internal static DataTable GetActivityCategories(IEntityService ies)
    {
        return ActivityCategoryClass.GetActivityCategories(ies);
    }

    internal static string ReportsCategoryId(string sAppAbbr)
    {
        IEntityService ies = GetEntityService();
        return ActivityCategoryClass.GetIdFromName(ies, sAppAbbr + " Reports");
    }

    internal static string InquiriesCategoryId(string sAppAbbr)
    {
        IEntityService ies = GetEntityService();
        return ActivityCategoryClass.GetIdFromName(ies, sAppAbbr + " Inquiries");
    }

    internal static string ReportsAndInquiriesCategoryId()
    {
        IEntityService ies = GetEntityService();
        return ActivityCategoryClass.GetIdFromName(ies, "Reports and Inquiries");
    }

    internal static string ApplicationAdminId()
    {
        IEntityService ies = GetEntityService();
        return RoleClass.GetIdFromName(ies, Sage.ActivitySecurity.MINOVIO.SecurityConstants.ApplicationAdministratorRole);
    }

    internal static string ActivityName(string sAppAbbr, string sEntity, string sTitle)
    {
        string sSuffix = sTitle;
        if (sEntity.Equals("Reports"))
            sSuffix = String.Format("{0}{1}", sTitle, ".Report");
        else if (sEntity.Equals("Inquiry"))
            sSuffix = String.Format("{0}{1}", sTitle, ".Inq");

        return sAppAbbr + " - " + sSuffix;
    }

    internal static string ActivityCategoryName(string sAppAbbr, string sEntity, string sTitle)
    {
        return ActivityName(sAppAbbr, sEntity, sTitle);
    }

    internal static int NextLeftNum(DataTable dtActivityCategories)
    {
		// Picks the row(s) whose right number equals the table maximum; only a single such row is
		// trusted, otherwise numbering restarts at 1.
		DataRow[] adrMaxRightNum = dtActivityCategories.Select(
            ActivityCategoryClass.RightNumColumnName + "=" + "Max(" +
            ActivityCategoryClass.RightNumColumnName + ")");
        if (adrMaxRightNum != null && adrMaxRightNum.Length == 1)
        {
            // AI-S does not perform any cache refreshes so this row should be the maximum value.
            ActivityCategoryClass acc = new ActivityCategoryClass();
            acc.LoadValues(adrMaxRightNum[0]);
            // New categories take left/right pairs after the current maximum, e.g. a max right of
            // 40 gives 41 and 42 to the first new category.
            return acc.RightNumber + 1;
        }
        return 1;
    }

	/// <summary>
	/// create the security entries for a list of menu items from an application
	/// </summary>
	/// <param name="dtActivities">
	/// table of activities to which we need to add new entries
	/// </param>
	/// <param name="dtActivityCategories">
	/// table of categories to which we need to add new entries
	/// </param>
	/// <param name="sAppAbbr">
	/// application abbreviation for this list of menu items
	/// </param>
	/// <param name="designCollection">
	/// list of AppMenuItems for the current application
	/// </param>
	/// <param name="iTaskStartId">
	/// starting activity task id for this group of menu items
	/// </param>
	internal static StringCollection CreateActivities(DataTable dtActivities,
        DataTable dtActivityCategories,
        string sAppAbbr, IDesignInfoCollection designCollection, short iTaskStartId,
        string sEntity, string sParentActivityCategoryId, ref int iRunningLeftNumber)
    {
        // save the list of activities that are created so that we know which ones to
        // associate to the given parent node.
        StringCollection scCreatedActivities = new StringCollection();

        // used to check whether we have already added a menu or submenu name
        // reuse the existing categories if so.  otherwise, just add
        StringCollection scTemp = new StringCollection();

        // Save the first valid menu item Id
        short sSecurityRank = iTaskStartId;

		for (int i = 0; i < designCollection.Count; i++)
		{
			string sMainMenu = designCollection[i].SubMenu;

			// Items with no submenu are each created on their own; a named submenu is handled
			// once, at its first item, together with all later items sharing it.
			if (string.IsNullOrEmpty(sMainMenu) || !(scTemp.Contains(sMainMenu)))
			{
				//security validate main menu title
				string strSecurityID = CreateActivity(dtActivities, dtActivityCategories,
					sEntity, designCollection[i].Title, sAppAbbr, sSecurityRank++,
					sParentActivityCategoryId, ref iRunningLeftNumber);
				if (!string.IsNullOrEmpty(strSecurityID))
                    scCreatedActivities.Add(strSecurityID);

				if (!string.IsNullOrEmpty(sMainMenu))
				{
					for (int j = i + 1; j < designCollection.Count; j++)
					{
						string sSubItemMenu = designCollection[j].SubMenu;
						if (sMainMenu.Equals(sSubItemMenu))
						{
							//security validate sub-menu
							strSecurityID = CreateActivity(dtActivities, dtActivityCategories,
								sEntity, designCollection[j].Title, sAppAbbr, sSecurityRank++,
								sParentActivityCategoryId, ref iRunningLeftNumber);
							if (!string.IsNullOrEmpty(strSecurityID))
                                scCreatedActivities.Add(strSecurityID);

						}
					} //for subitems

					// Recording the submenu after its items are processed stops later items of the
					// same submenu from being created twice.
					scTemp.Add(sMainMenu);
				}
			}
		} // main menu items

        return scCreatedActivities;
    }

	internal static string CreateActivity(DataTable dtActivities, DataTable dtActivityCategories,
        string sEntity, string sTitle, string sAppAbbr, short iTaskId,
        string sParentActivityCategoryId, ref int iRunningLeftNumber)
    {
        // remove all non-allowed characters from the ActivityCategoryName, replace with ''
        // NOTE: secure 'sTitle' is derived from the report/inquiry header!!!

		string sSecureTitle = Regex.Replace(sTitle, @"[^\u0000-\u007F]", string.Empty);

		if (!FindAndUpdateExistingActivity(dtActivities, dtActivityCategories,
				sEntity, sSecureTitle, sAppAbbr, iTaskId))
		{
			//no matching ActivityId was found -- create new security Item.
			string sNewActivityName = ActivityName(sAppAbbr, sEntity, sSecureTitle);
            // no need to check whether there are duplicates at this point
            // do not need to bind to data source at this point

            // Create the Activity 
            DataRow drActivity = dtActivities.NewRow();

            ActivityClass ac = new ActivityClass();
            ac.ActivityName = sNewActivityName;
            ac.AlternateActivityId = sAppAbbr + iTaskId.ToString();
			ac.DisplayName = sSecureTitle;
            ac.Description = sNewActivityName;

            ac.SaveValues(drActivity);
            dtActivities.Rows.Add(drActivity);

            DataRow drActivityCategory = dtActivityCategories.NewRow();

            ActivityCategoryClass acc = new ActivityCategoryClass();
            acc.ActivityCategoryName = sNewActivityName;
            acc.DisplayName = sSecureTitle;
            acc.Description = sNewActivityName;
            acc.Displayed = true;
            acc.Tracked = true;
            acc.RelativeOrdering = iTaskId;
            acc.ParentActivityCategoryId = sParentActivityCategoryId;

			// Each new category consumes two consecutive numbers from the shared running counter,
			// so callers must pass the same counter by ref across applications.
			acc.LeftNumber = iRunningLeftNumber++;
			acc.RightNumber = iRunningLeftNumber++;

            acc.SaveValues(drActivityCategory);
            dtActivityCategories.Rows.Add(drActivityCategory);

			// return the new activity name so that the associations can be made easier.
			return sNewActivityName;
		}

        // An empty string tells CreateActivities that nothing new was created, so no association
        // is made for an existing activity.
        return "";
	}

	/// <summary>
	/// Searches the given data table of activities to determine if the given activity
	/// already exists.
	/// </summary>
	/// <param name="dtActivities">
	/// Data table containing all the activities
	/// </param>
	/// <returns>
	/// Returns true if the activity already exists and false otherwise.
	/// </returns>
	internal static bool FindAndUpdateExistingActivity(DataTable dtActivities, DataTable dtCategories,
		string sEntity, string sTitle, string sAppAbbr, short iTaskId)
    {
        bool bFound = false;
        string sName = ActivityName(sAppAbbr, sEntity, sTitle);
        string sStrSecuritySortId = sAppAbbr + iTaskId.ToString();
        string sEscapedName = sName.Replace("'", "''");
        // Activity names are looked up with a single-quote-escaped filter because titles can
        // contain apostrophes; an unescaped quote would break the Select expression.
        DataRow[] rows = dtActivities.Select(
            ActivityClass.ActivityColumnName + "='" + sEscapedName + "'");
        foreach (DataRow dr in rows)
        {
            ActivityClass ac = new ActivityClass();
            ac.LoadValues(dr);
            // DataTable.Select compares strings case-insensitively by default, so a row can match
            // here with different casing; that case is treated as a duplicate that cannot be
            // added, only logged.
            if (ac.ActivityName != sName)
            {
                // Duplicate activity name comparing exact case.  Cannot add activity since it already
                // exists.
                bFound = true;
                if (sName.EndsWith(".Report"))
                    Sage.Logging.Log.CreateEntry(
                        string.Format(Strings.DuplicateReportActivityError, sTitle),
                        Sage.Logging.LogType.EventLog, Sage.Logging.LogSeverity.Warning);
                else if (sName.EndsWith(".Inq"))
                    Sage.Logging.Log.CreateEntry(
                        string.Format(Strings.DuplicateInquiryActivityError, sTitle),
                        Sage.Logging.LogType.EventLog, Sage.Logging.LogSeverity.Warning);
                else
                    Sage.Logging.Log.CreateEntry(
                        string.Format(Strings.DuplicateActivityError, sTitle),
                        Sage.Logging.LogType.EventLog, Sage.Logging.LogSeverity.Warning);
            }
            else
            {
                if (ac.AlternateActivityId != sStrSecuritySortId)
                {
                    // set the alternate activity id
                    ac.AlternateActivityId = sStrSecuritySortId;
                    ac.SaveValues(dr);
                }
                // This is an update of an existing Activity -- In event activity describes
                // a Report or Inquiry, we need to find the associated ActivityCategory   
                // record and set it to Displayed=true:
                HideShowActivityCategory(sName, dtCategories, iTaskId, true);

                //record already in the table -- no need to add another one.
                bFound = true;
            }
        } // foreach dr

        // make sure that there are no duplicate alternate activity ids
        string sEscapedStrSecuritySortId = sStrSecuritySortId.Replace("'", "''");
        // Only one activity per application may hold a given alternate id (app abbreviation plus
        // task id, e.g. "AR5012"); any other activity holding it loses the id and has its category
        // hidden.
        rows = dtActivities.Select(
            ActivityClass.AlternateActivityIdentifier + "='" + sEscapedStrSecuritySortId + "'");
        foreach (DataRow dr in rows)
        {
            // used to make sure that there is at most only row within an application for
            // report or inquiry at a certain menu order
            ActivityClass ac = new ActivityClass();
            ac.LoadValues(dr);
            if (ac.ActivityName != sName)
            {
                // This activity shares the same SecuritySortId in the same application.
                // Clear the AlternateActivityId for this row.
                if (!string.IsNullOrEmpty(ac.AlternateActivityId))
                {
                    ac.AlternateActivityId = "";
                    ac.SaveValues(dr);
                }
                // Find the matching category and hide it.
                HideShowActivityCategory(ac.ActivityName, dtCategories, 0, false);
            }
        }

        return bFound;
    }

    internal static void HideExistingCategories(string sParentCategoryId, DataTable dtCategories)
    {
        if (string.IsNullOrEmpty(sParentCategoryId))
            return;

        // no activity names while have the same application naming, etc.
        // This is a simple way to hide all the categories
        DataRow[] rows = dtCategories.Select(
            ActivityCategoryClass.ParentActivityCategoryIdentifier + "='" + sParentCategoryId + "'");
		foreach (DataRow dr in rows)
		{
            // set displayed to false for the given activitycategory name
            ActivityCategoryClass acc = new ActivityCategoryClass();
			acc.LoadValues(dr);
            if (acc.Displayed)
            {
                acc.Displayed = false;
                acc.SaveValues(dr);
            }
        }
	}

    internal static void HideShowActivityCategory(string sName, DataTable dtCategories,
        short sTaskId, bool bShow)
    {
        string sEscapedName = sName.Replace("'", "''");
        DataRow[] rows = dtCategories.Select(
            ActivityCategoryClass.ActivityCategoryNameColumn + "='" + sEscapedName + "'");
		foreach (DataRow dr in rows)
		{
            // this function is specific for use when a report/inquiry 
            ActivityCategoryClass acc = new ActivityCategoryClass();
            acc.LoadValues(dr);
            acc.Displayed = bShow;
            acc.RelativeOrdering = sTaskId;
            acc.SaveValues(dr);

		} // for each row
	}

	/// <summary>
	/// this function removes all the bogus categories that was hidden so that regular
	/// categories could be created without conflict
	/// </summary>
	internal static void DeleteHiddenActivityCategory(string sParentCategoryId)
    {
		IEntityService ies = GetEntityService();

        // get a list of all hidden activity categories
        DataTable dtHiddenActivities = ActivityCategoryClass.GetAllSubCategories(ies, sParentCategoryId);

		ActivityCategoryClass acc = new ActivityCategoryClass();
		CategoryActivityRelationClass cac = new CategoryActivityRelationClass();
		string sCategoryActivityRelationField = cac.ChildColumnName();

		ActivityCategoryServices acs = new ActivityCategoryServices();
		acs.EntityService = ies;

		ActivityServices ase = new ActivityServices();
		ase.EntityService = ies;

		foreach (DataRow dr in dtHiddenActivities.Rows)
		{
			acc.LoadValues(dr);
			// Only categories still hidden after the sync are deleted, together with every
			// activity linked to them.
			if (!acc.Displayed)
			{
				//delete this bogus category and all its associations
				acs.GetActivityCategory(acc.ActivityCategoryId);
				DataTable dtActivities = acs.CachedCategoryActivities;

				foreach (DataRow dr2 in dtActivities.Rows)
				{
					ase.GetActivityById(dr2[sCategoryActivityRelationField].ToString());
					ase.DeleteActivity();
				}

				//then delete the category
				acs.DeleteActivityCategory();
			}
		}
	}

    internal static string GetActivityId(string sName, DataTable dtActivities)
    {
        // escape single quotes in the name to match correctly
        string sEscapedName = sName.Replace("'", "''");
        DataRow[] rows = dtActivities.Select(
            ActivityClass.ActivityColumnName + "='" + sEscapedName + "'");
        // An id is returned only when exactly one row matches; no match or several matches yield
        // an empty string.
        if (rows != null && 1 == rows.Length)
        {
            ActivityClass ac = new ActivityClass();
            ac.LoadValues(rows[0]);
            return ac.ActivityId;
        }
        else
            return "";
    }

    internal static string GetCategoryId(string sName, DataTable dtCategories)
    {
        // escape single quotes in the name to match correctly
        string sEscapedName = sName.Replace("'", "''");
        DataRow[] rows = dtCategories.Select(
            ActivityCategoryClass.ActivityCategoryNameColumn + "='" + sEscapedName + "'");
        if (rows != null && 1 == rows.Length)
        {
            ActivityCategoryClass acc = new ActivityCategoryClass();
            acc.LoadValues(rows[0]);
            return acc.ActivityCategoryId;
        }
        else
            return "";
    }

    internal static void AddActivityAssociation(string sActivityName, DataTable dtActivities,
        DataTable dtCategories, DataTable dtAssociations)
    {
        string sActivityId = GetActivityId(sActivityName, dtActivities);
        string sCategoryId = GetCategoryId(sActivityName, dtCategories);

        // only consider updates to report or inquiries
        CategoryActivityRelationClass cac = new CategoryActivityRelationClass();

        // The association is added only when both ids resolve and it does not already exist, so
        // rerunning the sync adds no duplicates.
        if (!string.IsNullOrEmpty(sActivityId) && !string.IsNullOrEmpty(sCategoryId) &&
            !cac.AssociationExists(sCategoryId, sActivityId, dtAssociations))
        {
            cac.AddAssociation(sCategoryId, sActivityId, dtAssociations);
        }
    }

    internal static void AssociateActivities(DataTable dtActivities, DataTable dtCategories,
        DataTable dtAssociations, StringCollection sActivityNames)
    {
        // for each created activity, create the association from the specified
        // report or inquiry parent category node. 
		foreach (string strActivityName in sActivityNames)
			AddActivityAssociation(strActivityName, dtActivities, dtCategories, dtAssociations);
    }

	/// <summary>
	/// Recompute the left and right numbers of all activity categories and tasks.
	/// </summary>
	internal static void RecomputeActivityCategories()
    {
		IEntityService ies = GetEntityService();
        int iLeftNum = 0;

		//recompute left and right numbers
		ActivityCategoryClass.RecomputeLeftRightSetNumbers(
			ies, ReportsAndInquiriesCategoryId(), ref iLeftNum);
	}

	/// <summary>
	/// associate a given set of activity and categories for a role.  This assumes that
	/// the activities to be associated with a given role occured all at once and comprise
	/// a contiguous block of activities in the activities and activity categories data tables.
	/// </summary>
	/// <param name="sAdminId">
	/// role
	/// </param>
	/// <param name="dtActivities">
	/// all activities
	/// </param>
	/// <param name="dtRoleActivities">
	/// all well formed activities for the given role
	/// </param>
	/// <param name="dtCategories">
	/// all activity categories
	/// </param>
	/// <param name="dtRoleCategories">
	/// all well formed activity categories for the given role
	/// </param>
	/// <param name="scCreatedActivities">
	/// contiguous list of activities to assume this will be considered as a group
	/// </param>
	internal static void AssociateAdministrator(string sAdminId, 
		DataTable dtActivities, DataTable dtRoleActivities, 
		DataTable dtCategories, DataTable dtRoleCategories,
		StringCollection scCreatedActivities)
	{
		RoleActivityRelationClass rar = new RoleActivityRelationClass();
		RoleCategoryRelationClass rcr = new RoleCategoryRelationClass();

		foreach (string s in scCreatedActivities)
		{
			string sActivityId = GetActivityId(s, dtActivities);

            DataRow dr;

			// Each created activity and its same-named category are granted to the administrator
			// role independently, skipping existing grants.
			if (!string.IsNullOrEmpty(sActivityId) && 
				!rar.AssociationExists(sAdminId, sActivityId, dtRoleActivities))
			{
				// activity is valid and in use but has not been associated with given role
				dr = dtRoleActivities.NewRow();
				dr[rar.ParentColumnName()] = sAdminId;
				dr[rar.ChildColumnName()] = sActivityId;
				dtRoleActivities.Rows.Add(dr);
			}

			string sCategoryId = GetCategoryId(s, dtCategories);
			if (!string.IsNullOrEmpty(sCategoryId) &&
				!rcr.AssociationExists(sAdminId, sCategoryId, dtRoleCategories))
			{
				dr = dtRoleCategories.NewRow();
				dr[rcr.ParentColumnName()] = sAdminId;
				dr[rcr.ChildColumnName()] = sCategoryId;
				dtRoleCategories.Rows.Add(dr);
			}
		}
	}
	#endregion
} // SecuritySynchronizer
} // namespace Sage.Business.Reporting
