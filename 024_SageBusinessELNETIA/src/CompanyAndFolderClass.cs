using System;
using System.Data;

namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// One data folder of a company, from a row of CompanyManagementService's folder tables.
	/// </summary>
	public class CompanyAndFolderClass
	{
		private readonly DataRow _row;

		public CompanyAndFolderClass(DataRow row)
		{
			_row = row;
		}

		public string CompanyName
		{
			get { return Convert.ToString(_row[CompanyManagementService.CompanyNameColumn]); }
		}

		public string DataFolderPath
		{
			get { return Convert.ToString(_row[CompanyManagementService.DataFolderPathColumn]); }
		}

		public string Description
		{
			get { return Convert.ToString(_row[CompanyManagementService.DescriptionColumn]); }
		}
	}
}
