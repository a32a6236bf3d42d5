using System;
using System.Data;
using System.IO;
using Sage.Configuration;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// The installation's companies and their data folders. The folders are those of the company
	/// list (Sage.Data.ELNETIA.CompanyList: the dir files of Accounting\Misc), each named by its
	/// company; a folder's description and type are kept in its own company information (DFDESC,
	/// DFTYPE), the folder's name standing for a description it has none of.
	/// </summary>
	public class CompanyManagementService
	{
		// The column names that the company tools' string table reads them by.
		public const string CompanyIdColumn = "FID Number";
		public const string CompanyNameColumn = "Company Name";
		public const string DataFolderPathColumn = "folderpath";
		public const string DescriptionColumn = "Description";
		public const string DataFolderTypeColumn = "foldertype";

		/// <summary>One row a company: its id (long) and name.</summary>
		public DataTable GetAllCompanies()
		{
			DataTable companies = new DataTable("Companies");
			companies.Columns.Add(CompanyIdColumn, typeof(long));
			companies.Columns.Add(CompanyNameColumn, typeof(string));
			long id = 0;
			foreach (Company company in CompanyList.GetList().Companies)
			{
				companies.Rows.Add(++id, company.CompanyName);
			}
			return companies;
		}

		/// <summary>
		/// One row a data folder: its company's id and name, its path, description and type (int).
		/// </summary>
		public DataTable GetAllCompaniesAndFolders()
		{
			DataTable folders = new DataTable("CompanyFolders");
			folders.Columns.Add(CompanyIdColumn, typeof(long));
			folders.Columns.Add(CompanyNameColumn, typeof(string));
			folders.Columns.Add(DataFolderPathColumn, typeof(string));
			folders.Columns.Add(DescriptionColumn, typeof(string));
			folders.Columns.Add(DataFolderTypeColumn, typeof(int));
			long id = 0;
			foreach (Company company in CompanyList.GetList().Companies)
			{
				id++;
				foreach (Company.DataFolder folder in company.DataFolders)
				{
					DataRow info = CompanyInfo(folder.DataFolderPath).GetRow();
					string description = info == null ? string.Empty : Convert.ToString(info["DFDESC"]).Trim();
					folders.Rows.Add(id, company.CompanyName, folder.DataFolderPath,
						description.Length == 0 ? Path.GetFileName(folder.DataFolderPath.TrimEnd('\\', '/')) : description,
						info == null ? 0 : Convert.ToInt32(info["DFTYPE"]));
				}
			}
			return folders;
		}

		/// <summary>
		/// The folders of the list that are data folders; the list holds no other.
		/// </summary>
		public DataTable GetValidCompaniesandFolders()
		{
			return GetAllCompaniesAndFolders();
		}

		/// <summary>Whether the list holds the folder (the path as it is written).</summary>
		public bool DataFolderEntryExists(string folderPath)
		{
			return CompanyList.GetInstallPathList().Exists(delegate(CompanyList.InstallListCompany folder)
			{
				return string.Equals(folder.DataFolderPath.TrimEnd('\\', '/'), folderPath.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase);
			});
		}

		/// <summary>
		/// Adds the data folder to the list (the dir file of the installation's mode) and gives it
		/// the description and type. The company is the one the folder's control file names.
		/// </summary>
		public void AddCompanyAndPath(string companyName, string folderPath, string description, int folderType)
		{
			if (!DataFolderEntryExists(folderPath))
			{
				string misc = Paths.Accounting.MiscellaneousFolder;
				Directory.CreateDirectory(misc);
				string dirFile = Path.Combine(misc, Paths.Accounting.SystemMode == SystemModeEnum.Enterprise ? "ts.dir" : "tswk.dir");
				File.AppendAllText(dirFile, folderPath + Environment.NewLine);
			}
			SetFolderInfo(folderPath, description, folderType);
		}

		public void UpdateDataFolderDescription(string companyName, string folderPath, string description)
		{
			SetFolderInfo(folderPath, description, null);
		}

		private static void SetFolderInfo(string folderPath, string description, int? folderType)
		{
			CompanyInfoServices service = CompanyInfo(folderPath);
			DataRow info = service.GetRow();
			if (info == null)
			{
				throw new DataException("The company information of " + folderPath + " is missing.");
			}
			info["DFDESC"] = description;
			if (folderType.HasValue)
			{
				info["DFTYPE"] = Convert.ChangeType(folderType.Value, info.Table.Columns["DFTYPE"].DataType);
			}
			service.SaveRow(info);
		}

		private static CompanyInfoServices CompanyInfo(string folderPath)
		{
			return new CompanyInfoServices(new AccountingConnectionInfo(folderPath, Environment.UserName, string.Empty));
		}
	}
}
