using System.IO;
using Sage.Configuration;

namespace Sage.Minovio.CompanyToolsWinForm
{
    /// <summary>
    /// Tells whether the company list needs the upgrade task: a dir file of an older installation
    /// is present, or companies are already listed.
    /// </summary>
    internal static class UpgradeHelper
    {
        public static bool IsDirFileExists()
        {
            string misc = Paths.Accounting.MiscellaneousFolder;
            return File.Exists(Path.Combine(misc, "ts.dir")) || File.Exists(Path.Combine(misc, "tswk.dir"));
        }

        public static bool IsSQLCompanyExist()
        {
            return new Sage.Business.ELNETIA.CompanyManagementService().GetAllCompanies().Rows.Count > 0;
        }
    }
}
