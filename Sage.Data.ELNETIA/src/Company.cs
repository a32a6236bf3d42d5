using System.Collections.Generic;

namespace Sage.Data.ELNETIA
{
	/// <summary>A company of the installation's company list, with its data folders.</summary>
	public class Company
	{
		/// <summary>One data folder of a company.</summary>
		public class DataFolder
		{
			private readonly string _dataFolderPath;

			internal DataFolder(string dataFolderPath)
			{
				_dataFolderPath = dataFolderPath;
			}

			public string DataFolderPath
			{
				get { return _dataFolderPath; }
			}
		}

		private readonly string _companyName;
		private readonly List<DataFolder> _dataFolders = new List<DataFolder>();

		internal Company(string companyName)
		{
			_companyName = companyName;
		}

		public string CompanyName
		{
			get { return _companyName; }
		}

		public List<DataFolder> DataFolders
		{
			get { return _dataFolders; }
		}
	}
}
