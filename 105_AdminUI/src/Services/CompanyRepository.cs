/*
 * Builds the company list anew on each read of All. It first makes one model for each valid
 * company from the company management service. Then, if a configuration database was given, it
 * attaches each database setting to the company with the same data folder, adding a model for any
 * setting that matches none.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using AdminUI.Models;
using AdminUI.Services.Interfaces;
using Sage.Business.ELNETIA;
using Sage.GeneratedORM.Replicator;
using Sage.SQL;

namespace AdminUI.Services
{
    /// <summary>
    /// The companies of the company list, each with its replication settings from the
    /// configuration database when it has some.
    /// </summary>
    public class CompanyRepository : ICompanyRepository
    {
        /// <summary>
        /// May be null, and then All returns only the company list.
        /// </summary>
        private readonly Database _configurationDatabase;

        public CompanyRepository(Database configurationDatabase)
        {
            _configurationDatabase = configurationDatabase;
        }

        public Collection<CompanyModel> All
        {
            get
            {
                var companies = new Collection<CompanyModel>();
                foreach (DataRow row in new CompanyManagementService().GetValidCompaniesandFolders().Rows)
                {
                    companies.Add(new CompanyModel(new CompanyAndFolderClass(row)));
                }
                if (_configurationDatabase == null)
                    return companies;

                foreach (Database_Setting setting in Database_Setting.ReadAll(_configurationDatabase))
                {
                    // Folders match ignoring case and trailing slashes or backslashes, so
                    // C:\Data\Co1\ matches c:\data\co1.
                    CompanyModel company = companies.FirstOrDefault(c => string.Equals(
                        c.PervasiveDataFolder?.TrimEnd('\\', '/'), setting.PervasiveDataFolder?.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase));
                    if (company == null)
                    {
                        // A replicated company that is missing from the company list still
                        // appears, with IsInCompanyList false.
                        company = new CompanyModel { CompanyName = setting.CompanyName, PervasiveDataFolder = setting.PervasiveDataFolder };
                        companies.Add(company);
                    }
                    // When two settings share a folder, the one read later replaces the earlier.
                    company.DatabaseSetting = setting;
                }
                return companies;
            }
        }
    }
}
