/*
 * Loads the job-cost cost-control settings through spJCCostControls into a cached table and
 * answers whether cost categories are in use. The table is loaded lazily on first use, or again
 * whenever Init is called.
 */
using System.Data;
using System.Data.Common;
using Sage.Data.AOF;
using Sage.MINOVIO.CloudIntegration.Data;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    public class JCSettings
    {
        DataTable _dtJCSettings;

        public void Init()
        {
            DataAccessor oDataAccessor = new DataAccessor(Sage.Data.ELNETIA.ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection);

            DataConnectionProvider.CommandProviderBase commandProvider = new JCCommandProvider();
            Sage.AOF.WorkingSet ws = new Sage.AOF.WorkingSet();
            // The WorkingSet is disposed right after the query, and the table is kept for later
            // calls.
            _dtJCSettings = oDataAccessor.GetDataTable(commandProvider.Command("spJCCostControls"), ws);
            ws.Dispose();
        }

        public bool UsingCategories()
        {
            // Assume is false (no cat)
            bool blnUsingCat = false;

            if (_dtJCSettings == null)
                Init();

            // Only a result of exactly one row counts as retrieved. A null result, no rows or
            // several rows all give false.
            if (SettingsRetrieved())
                blnUsingCat = (_dtJCSettings.Rows[0].Field<short>("CCATUSG") == 1);

            return blnUsingCat;
        }

        private bool SettingsRetrieved()
        {
            return (_dtJCSettings != null && (_dtJCSettings.Rows.Count == 1));
        }
    }
}
