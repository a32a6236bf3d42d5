/*
 * Pairs one application's abbreviation and display name with the design collection read for it,
 * exposing all three as read-only properties; ProviderBase.InstalledDesigns builds one of these
 * for each application it keeps.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Business.Reporting
{
    /// <summary>
    /// This class defines what is needed to return an Application and the associated designs within that application.
    /// </summary>
    [Guid("C65CE9C3-47F5-427f-875C-6F01216895FD"), ClassInterface(ClassInterfaceType.None)]
    internal class AppDesignInfoCollection : IAppDesignInfoCollection
    {
        private string _appAbbrev;
        private string _displayName;
        private IDesignInfoCollection _designs;

        internal AppDesignInfoCollection(string abbrev, string name, IDesignInfoCollection coll)
        {
            _appAbbrev = abbrev;
            _displayName = name;
            // The reference is stored as passed, so designs appended to that collection later
            // through AddDesign also show through DesignInfoCollection.
            _designs = coll;
        }

        #region IAppDesignInfoCollection Members

        public string AppAbbrev
        {
            get
            {
                return _appAbbrev;
            }
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
        }
        public IDesignInfoCollection DesignInfoCollection
        {
            get
            {
                return _designs;
            }
        }

        #endregion
    }
}
