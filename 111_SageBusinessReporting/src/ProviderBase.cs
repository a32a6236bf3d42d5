/*
 * Holds the logic shared by the menu and inquiry providers: it reads an application's default and
 * user design files through the subclass, merges default designs missing from the user collection
 * into it, and lists designs per installed application. Subclass constructors must set Provider to
 * themselves before InstalledDesigns runs, because its per-app calls go through Provider. An app
 * is kept only when a user file exists, EIS rights or the no-EIS list allow it, and the registry
 * exclusion list does not name it.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Sage.Configuration;
using Sage.GoldInterop;
using tsInqMnu;

namespace Sage.Business.Reporting
{
    /// <summary>
    /// Base class for providing the default file name and user file name.
    /// </summary>
    [ComVisible(false)]
    public abstract class ProviderBase : IDesignInfoProvider
    {
        private tsInqMnuFile file;
        private int task_offset;
        /// <summary>
        /// Left null here; each subclass constructor assigns itself, so the calls InstalledDesigns
        /// makes through Provider dispatch back to the same object.
        /// </summary>
        private IDesignInfoProvider _provider;

        protected IDesignInfoProvider Provider
        {
            get
            {
                return _provider;
            }
            set
            {
                _provider = value;
            }
        }

        #region IDesignInfoProvider Members

        /// <summary>
        /// Returns a design info collection populated with designs from mnu file.
        /// </summary>
        /// <param name="file">The fully qualified name of the mnu or inq file.</param>
        /// <returns>IDesignInfoCollection</returns>
        public abstract IDesignInfoCollection DesignsFromFileAndPath(string file);

        /// <summary>
        /// Lets an application pass the InstalledDesigns filter even when its EIS_Enabled flag is
        /// false; MnuServices adds "AB" this way. A duplicate is stored again but does not change
        /// the Contains check.
        /// </summary>
        public void AddNoEISApp( string appAbbrev)
        {
            _noEISApps.Add( appAbbrev);
        }
        StringCollection _noEISApps = new StringCollection();
        #endregion

        #region Contruction and Destruction
        internal ProviderBase(tsInqMnuFile file)
        {
            this.file = file;
        }
        #endregion

        #region Methods
        public IDesignInfoCollection DesignsFromAppAbbreviation(string appAbbrev)
        {
            // Both lookups return null when their file is absent, in which case no merge happens
            // and the user result, possibly null, is returned.
            IDesignInfoCollection defaults = this.DesignsFromFileAndPath(file.GetDefaultFileName(appAbbrev));
            IDesignInfoCollection users = this.DesignsFromFileAndPath(file.GetUserFileName(appAbbrev));

            // The merge runs only while the default file's header is not marked processed; a
            // processed default file leaves the user collection untouched.
            if( defaults != null && users != null && !defaults.Processed)
            {
                foreach( IDesignInfo design in defaults)
                {
                    bool found = false;
                    foreach( IDesignInfo uDesign in users)
                    {
                        // Matching is by title alone, so a default design whose title already
                        // appears in the user file is skipped even if its submenu differs: default
                        // titles A and B against user titles B and C add only A.
                        if( design.Title == uDesign.Title)
                        {
                            found = true;
                            break;
                        }
                    }
                    if(!found)
                    {
                        DesignCollectionBase mtcollection = users as DesignCollectionBase;
                        if( mtcollection != null)
                            mtcollection.AddDesign(design);
                        else
                            throw new InvalidCastException();
                    }
                }
            }
            return users;
        }
        #endregion

        #region Properties
        public int TaskOffset
        {
            get
            {
                return task_offset;
            }
            set
            {
                task_offset = value;
            }
        }
        #endregion

        #region IDesignInfoProvider Members

        /// <summary>
        /// Before checking, this asks the file object to create the user file from the default, so
        /// the result reports whether the user file exists after that attempt.
        /// </summary>
        public bool UserFileExists(string appAbbrev)
        {
            // see if the user file exists, if not create it
            file.CreateUserFileFromDefault(appAbbrev);

            return file.UserFileExists(appAbbrev);
        }

        /// <summary>
        /// Retrieves all the installed apps and creates the IAppDesignInfo collection from them.
        /// </summary>
        /// <param name="allApps">pass true to include apps that may have been disabled by EIS rights. Default is false.</param>
        public IAppDesignInfoCollection[] InstalledDesigns(bool allApps = false)
        {
            ArrayList appDesigns = new ArrayList();
            tsxInstalledApps installedApps = new tsxInstalledApps();
            tsxInstalledApps.tsInstalledAppInfo[] apps;

            if (allApps)
                apps = installedApps.GetApplicationInfo_allapps();
            else
                apps = installedApps.GetApplicationInfo();

            // Running total of designs already returned, so each application's tasks start after
            // the previous ones: with apps of 3 and 5 designs, the first gets offset 0 and the
            // second 3.
            int task_offset = 0;
            foreach (tsxInstalledApps.tsInstalledAppInfo appInfo in apps)
            {
                if (Provider.UserFileExists(appInfo.Abbreviation))
                {
                    if ((appInfo.EIS_Enabled) || _noEISApps.Contains( appInfo.Abbreviation))
                    {
                        if (IsAppAvailable(appInfo.Abbreviation))
                        {
                            Provider.TaskOffset = task_offset;
                            IDesignInfoCollection coll = Provider.DesignsFromAppAbbreviation(appInfo.Abbreviation);
                            AppDesignInfoCollection appDesign = new AppDesignInfoCollection(appInfo.Abbreviation, appInfo.DisplayName, coll);
                            appDesigns.Add(appDesign);
                            task_offset += coll.Count;
                        }
                    }
                }
            }

            return (IAppDesignInfoCollection[])appDesigns.ToArray(typeof(IAppDesignInfoCollection));
        }
        #endregion

        /// <summary>
        /// Determines if the app should appear in the inquiry/report menu.
        /// </summary>
        private bool IsAppAvailable(string appAbrev)
        {
            bool available = true;  // assume that it is available

            RegistryHelper helper = new RegistryHelper(RegistryHive.CurrentUser, @"Software\Solvinor\Information Assistant");

            // Comma-separated abbreviations under the current user's key; the match is exact and
            // case-sensitive, so "AP, PR" hides AP, while its " PR" entry, with the space, does
            // not match PR.
            string na_list = helper.GetKeyValue("AppsNotAvailable");
            if (na_list != null && na_list != string.Empty)
            {
                string[] anotavail = na_list.Split(new char[] { ',' });

                foreach (string a in anotavail)
                {
                    if (a == appAbrev)
                    {
                        available = false;
                        break;
                    }
                }
            }

            return available;
        }
    }
}
