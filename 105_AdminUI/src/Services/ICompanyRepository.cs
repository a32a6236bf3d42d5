using System.Collections.ObjectModel;
using AdminUI.Models;

namespace AdminUI.Services
{
    public interface ICompanyRepository
    {
        /// <summary>Every company of the company list and of the configuration database, one model each.</summary>
        Collection<CompanyModel> All { get; }
    }
}
