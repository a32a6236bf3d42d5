/*
 * Both public methods first read every interface row through the CTLInterfaceDefs procedure and
 * take the first one whose trimmed SRCAPPL and DSTAPPL equal the arguments. GetActiveInterfaceInfo
 * wraps that row in a read-only view. ActivateInterface inserts a row when none matches; otherwise
 * it updates the row, sending each column's new value beside the value it was read with. Only the
 * connection info is kept, and each call goes through CompanyDataCommand, which opens its own
 * connection.
 */
using System;
using System.Data;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// Reads and sets a company's interfaces between applications (CTL_TS_INTERFACES) through the
	/// data layer; an interface is active when the company lists it.
	/// </summary>
	public class AppInterfaceServices
	{
		/// <summary>
		/// Each call string is this prefix, which names the procedures' assembly and class,
		/// followed by a procedure name and its parameter markers.
		/// </summary>
		private const string Procedures = "call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProcedures;";
		private const string InsertCall = Procedures + "CTLInterfaceDefs_INSERT [!String:SRCAPPL:Default:@SRCAPPL], [!String:DSTAPPL:Default:@DSTAPPL], [!Boolean:CRTENTR:Default:@CRTENTR], [!Int16:UPDCTRL:Default:@UPDCTRL], [!Boolean:CTRLTOT:Default:@CTRLTOT]";
		private const string UpdateCall = Procedures + "CTLInterfaceDefs_UPDATE [!String:SRCAPPL:Default:@SRCAPPL], [!String:SRCAPPL:Original:@Original_SRCAPPL], [!String:DSTAPPL:Default:@DSTAPPL], [!String:DSTAPPL:Original:@Original_DSTAPPL], [!Boolean:CRTENTR:Default:@CRTENTR], [!Boolean:CRTENTR:Original:@Original_CRTENTR], [!Int16:UPDCTRL:Default:@UPDCTRL], [!Int16:UPDCTRL:Original:@Original_UPDCTRL], [!Boolean:CTRLTOT:Default:@CTRLTOT], [!Boolean:CTRLTOT:Original:@Original_CTRLTOT]";

		private AccountingConnectionInfo _connection;

		/// <summary>
		/// Uses the company of the current session.
		/// </summary>
		public AppInterfaceServices()
			: this(ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection)
		{
		}

		public AppInterfaceServices(AccountingConnectionInfo connection)
		{
			_connection = connection;
		}

		/// <summary>
		/// Whether the interface from source to destination is active, and its settings when it is.
		/// </summary>
		public bool GetActiveInterfaceInfo(string sourceApplication, string destinationApplication, out IAppInterface appInterface)
		{
			DataRow row = Find(sourceApplication, destinationApplication);
			appInterface = row == null ? null : new AppInterface(row);
			return row != null;
		}

		/// <summary>
		/// Activates the interface with these settings, or sets them on it when it is active.
		/// </summary>
		public void ActivateInterface(string sourceApplication, string destinationApplication, bool createEntries, PostingSettingEnum postingSetting, bool controlTotals)
		{
			DataRow row = Find(sourceApplication, destinationApplication);
			// Names and values alternate, as CompanyDataCommand reads them in pairs; the posting
			// setting goes as a short to match the Int16 marker of UPDCTRL.
			object[] values = new object[] { "@SRCAPPL", sourceApplication, "@DSTAPPL", destinationApplication, "@CRTENTR", createEntries, "@UPDCTRL", (short)postingSetting, "@CTRLTOT", controlTotals };
			if (row == null)
			{
				CompanyDataCommand.Execute(_connection, InsertCall, values);
				return;
			}

			// The update needs the ten entries twice over: for CTRLTOT (i = 4) the name lands at
			// 10 + 8 = 18 and its read value at 19.
			object[] withOriginals = new object[values.Length * 2];
			values.CopyTo(withOriginals, 0);
			string[] columns = { "SRCAPPL", "DSTAPPL", "CRTENTR", "UPDCTRL", "CTRLTOT" };
			for (int i = 0; i < columns.Length; i++)
			{
				withOriginals[values.Length + 2 * i] = "@Original_" + columns[i];
				// The original is the row's stored value, untrimmed, not the argument.
				withOriginals[values.Length + 2 * i + 1] = row[columns[i]];
			}
			CompanyDataCommand.Execute(_connection, UpdateCall, withOriginals);
		}

		private DataRow Find(string sourceApplication, string destinationApplication)
		{
			foreach (DataRow row in CompanyDataCommand.Execute(_connection, Procedures + "CTLInterfaceDefs").Rows)
			{
				// Only the stored values are trimmed and the == comparison is ordinal and
				// case-sensitive, so an argument with spaces or other casing finds no row.
				if (Convert.ToString(row["SRCAPPL"]).Trim() == sourceApplication && Convert.ToString(row["DSTAPPL"]).Trim() == destinationApplication)
				{
					return row;
				}
			}
			return null;
		}

		/// <summary>
		/// Reads each property from the row at every access, so it reflects any later change to
		/// that row.
		/// </summary>
		private class AppInterface : IAppInterface
		{
			private readonly DataRow _row;

			internal AppInterface(DataRow row)
			{
				_row = row;
			}

			public string SourceApplication
			{
				get { return Convert.ToString(_row["SRCAPPL"]).Trim(); }
			}

			public string DestinationApplication
			{
				get { return Convert.ToString(_row["DSTAPPL"]).Trim(); }
			}

			public bool CreateEntries
			{
				get { return Convert.ToBoolean(_row["CRTENTR"]); }
			}

			public PostingSettingEnum PostingSetting
			{
				get { return (PostingSettingEnum)Convert.ToInt16(_row["UPDCTRL"]); }
			}

			public bool ControlTotals
			{
				get { return Convert.ToBoolean(_row["CTRLTOT"]); }
			}
		}
	}
}
