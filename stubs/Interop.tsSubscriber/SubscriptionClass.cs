// Stand-in for the product's subscriber COM server (ProgID Solvinor.tsSubscriber.Subscription, interop
// assembly Interop.tsSubscriber), which is not available here. It works on the company data folder of
// the active data connection (Interop.tsGoldDataConnection), whose database (Pervasive.Data.SqlClient)
// keeps the subscriber table CTL_TS_SUBSCRIBER, one column a field.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Text;
using Interop.tsComUtils;
using Interop.tsDataConnection;
using Interop.tsGoldDataConnection;
using Pervasive.Data.SqlClient;

namespace Interop.tsSubscriber
{
	/// <summary>
	/// Keeps subscriber entries as rows of a table in the active data connection's folder, with the
	/// folder taken and the table created when the object is built. Load turns each pair into an
	/// equality test on a listed field, ANDed together, and keeps the first matching row's rowid.
	/// Save inserts a new row when no rowid is held, else updates that row, and Delete removes it.
	/// Each statement opens its own connection.
	/// </summary>
	[ProgId("Solvinor.tsSubscriber.Subscription")]
	[ClassInterface(ClassInterfaceType.None)]
	public class SubscriptionClass : ISubscription
	{
		private const string Table = "CTL_TS_SUBSCRIBER";

		private static readonly string[] Fields =
		{
			"PublishingApplicationID", "PublishingApplicationCategory", "ClassID", "InterfaceID", "UseWith",
			"SubscribingApplicationID", "SubscribingObjectDescription"
		};

		private readonly string _dataFolder;
		private long? _rowId;

		public SubscriptionClass()
		{
			IDataConnection connection = DataConnectionClass.Active;
			if (connection == null)
			{
				throw new InvalidOperationException("The subscriber needs an active data connection.");
			}
			_dataFolder = connection.ConnectionString;
			Execute("CREATE TABLE IF NOT EXISTS " + Table + " (" + string.Join(" TEXT, ", Fields) + " TEXT)", null);
		}

		public string PublishingApplicationID { get; set; }

		public string PublishingApplicationCategory { get; set; }

		public string ClassID { get; set; }

		public string InterfaceID { get; set; }

		public UseWith UseWith { get; set; }

		public string SubscribingApplicationID { get; set; }

		public string SubscribingObjectDescription { get; set; }

		public void Load(PairCollection keys)
		{
			StringBuilder where = new StringBuilder();
			List<object> values = new List<object>();
			foreach (Pair pair in keys)
			{
				if (Array.IndexOf(Fields, pair.Name) < 0)
				{
					throw new ArgumentException("No subscriber field " + pair.Name);
				}
				where.Append(where.Length == 0 ? " WHERE " : " AND ").Append(pair.Name).Append(" = @p").Append(values.Count);
				values.Add(pair.Value == null ? null : pair.Value.ToString());
			}

			DataTable rows = Execute("SELECT rowid AS ROW_ID, * FROM " + Table + where, values);
			if (rows.Rows.Count == 0)
			{
				throw new COMException("No subscriber entry matches.");
			}
			DataRow row = rows.Rows[0];
			_rowId = Convert.ToInt64(row["ROW_ID"]);
			PublishingApplicationID = row["PublishingApplicationID"] as string;
			PublishingApplicationCategory = row["PublishingApplicationCategory"] as string;
			ClassID = row["ClassID"] as string;
			InterfaceID = row["InterfaceID"] as string;
			UseWith = (UseWith)Enum.Parse(typeof(UseWith), (string)row["UseWith"]);
			SubscribingApplicationID = row["SubscribingApplicationID"] as string;
			SubscribingObjectDescription = row["SubscribingObjectDescription"] as string;
		}

		public void New()
		{
			_rowId = null;
			PublishingApplicationID = PublishingApplicationCategory = ClassID = InterfaceID = null;
			SubscribingApplicationID = SubscribingObjectDescription = null;
			UseWith = UseWith.None;
		}

		public void Save()
		{
			List<object> values = new List<object>
			{
				PublishingApplicationID, PublishingApplicationCategory, ClassID, InterfaceID, UseWith.ToString(),
				SubscribingApplicationID, SubscribingObjectDescription
			};
			if (_rowId == null)
			{
				DataTable inserted = Execute("INSERT INTO " + Table + " (" + string.Join(", ", Fields) + ") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6); SELECT last_insert_rowid()", values);
				_rowId = Convert.ToInt64(inserted.Rows[0][0]);
			}
			else
			{
				StringBuilder set = new StringBuilder();
				for (int i = 0; i < Fields.Length; i++)
				{
					set.Append(i == 0 ? "" : ", ").Append(Fields[i]).Append(" = @p").Append(i);
				}
				values.Add(_rowId.Value);
				Execute("UPDATE " + Table + " SET " + set + " WHERE rowid = @p" + Fields.Length, values);
			}
		}

		public void Delete()
		{
			if (_rowId == null)
			{
				throw new COMException("No subscriber entry is loaded.");
			}
			Execute("DELETE FROM " + Table + " WHERE rowid = @p0", new List<object> { _rowId.Value });
			_rowId = null;
		}

		private DataTable Execute(string sql, List<object> values)
		{
			using (PsqlConnection connection = new PsqlConnection("DBQ=" + _dataFolder))
			{
				connection.Open();
				using (DbCommand command = connection.CreateCommand())
				{
					command.CommandText = sql;
					for (int i = 0; values != null && i < values.Count; i++)
					{
						DbParameter parameter = command.CreateParameter();
						parameter.ParameterName = "@p" + i;
						parameter.Value = values[i] ?? DBNull.Value;
						command.Parameters.Add(parameter);
					}
					DataTable table = new DataTable();
					using (DbDataReader reader = command.ExecuteReader())
					{
						table.Load(reader);
					}
					return table;
				}
			}
		}
	}
}
