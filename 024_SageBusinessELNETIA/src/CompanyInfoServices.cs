using System;
using System.Data;
using System.Text;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// Reads and saves a company's information (CTL_TS_COMPANY_INFORMATION) through the data layer.
	/// </summary>
	public class CompanyInfoServices
	{
		private const string Procedures = "call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProcedures;";

		private AccountingConnectionInfo _connection;

		/// <summary>
		/// Uses the company of the current session.
		/// </summary>
		public CompanyInfoServices()
			: this(ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection)
		{
		}

		public CompanyInfoServices(AccountingConnectionInfo connection)
		{
			_connection = connection;
		}

		/// <summary>
		/// The company's information; a DataException when the company has none.
		/// </summary>
		public ICompanyInfo GetCompanyInfo()
		{
			DataTable table = CompanyDataCommand.Execute(_connection, Procedures + "CTLCompanyInfo");
			if (table.Rows.Count == 0)
			{
				throw new DataException("The company information of " + _connection.Database + " is missing.");
			}
			return new CompanyInfo(table.Rows[0]);
		}

		/// <summary>
		/// Writes the information back over the row it was read from.
		/// </summary>
		public void SaveCompanyInfo(ICompanyInfo info)
		{
			SaveRow(((CompanyInfo)info).Row);
		}

		/// <summary>
		/// The company information row, null when the company has none.
		/// </summary>
		internal DataRow GetRow()
		{
			DataTable table = CompanyDataCommand.Execute(_connection, Procedures + "CTLCompanyInfo");
			table.AcceptChanges();
			return table.Rows.Count == 0 ? null : table.Rows[0];
		}

		internal void SaveRow(DataRow row)
		{
			StringBuilder call = new StringBuilder(Procedures + "CTLCompanyInfo_UPDATE ");
			object[] namesAndValues = new object[row.Table.Columns.Count * 4];
			int i = 0;
			foreach (DataColumn column in row.Table.Columns)
			{
				call.AppendFormat("{0}[!{1}:{2}:Default:@{2}], [!{1}:{2}:Original:@Original_{2}]", i == 0 ? "" : ", ", column.DataType.Name, column.ColumnName);
				namesAndValues[i++] = "@" + column.ColumnName;
				namesAndValues[i++] = row[column, DataRowVersion.Current];
				namesAndValues[i++] = "@Original_" + column.ColumnName;
				namesAndValues[i++] = row[column, DataRowVersion.Original];
			}
			CompanyDataCommand.Execute(_connection, call.ToString(), namesAndValues);
			row.AcceptChanges();
		}

		private class CompanyInfo : ICompanyInfo
		{
			internal readonly DataRow Row;

			internal CompanyInfo(DataRow row)
			{
				Row = row;
				Row.Table.AcceptChanges();
			}

			public string CompanyName
			{
				get { return Convert.ToString(Row["CMPNAME"]).Trim(); }
			}

			public AccountingMethodEnum AccountingMethod
			{
				get { return (AccountingMethodEnum)Convert.ToInt16(Row["ACTMTHD"]); }
				set { Row["ACTMTHD"] = (short)value; }
			}

			public bool BatchTotal
			{
				get { return Convert.ToBoolean(Row["BTCHTOT"]); }
				set { Row["BTCHTOT"] = value; }
			}
		}
	}
}
