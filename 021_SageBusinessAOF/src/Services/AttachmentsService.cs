using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Sage.AOF;
using Sage.Data.AOF;

namespace Sage.Business.AOF.Services
{
	/// <summary>
	/// Keeps the file attachments of items (rows of any table with a primary key) in the
	/// Attachments table of a database: one row an attached file, keyed by the item's table name,
	/// its key values and the file's location. The table is made where the database lacks it.
	/// Attachments held through Sage.Data.Pervasive are flagged "IsPervasiveData" and keep no
	/// description or owner.
	/// </summary>
	public class AttachmentsService
	{
		private const string TableName = "Attachments";
		private const string PervasiveData = "IsPervasiveData";
		private const string Select = "SELECT ItemTable, ItemKey, Name, Description, FileModifiedTime, Location, Owner FROM Attachments WHERE ItemTable = @ItemTable AND ItemKey = @ItemKey";
		private const string Create = "CREATE TABLE Attachments (ItemTable VARCHAR(128) NOT NULL, ItemKey VARCHAR(450) NOT NULL, Name VARCHAR(260) NOT NULL, Description VARCHAR(100), FileModifiedTime DATETIME, Location VARCHAR(450) NOT NULL, Owner VARCHAR(260), PRIMARY KEY (ItemTable, ItemKey, Location))";
		private static readonly string[] _columns = { "ItemTable", "ItemKey", "Name", "FileModifiedTime", "Location" };
		private static readonly string[] _notPervasiveColumns = { "Description", "Owner" };

		private readonly DataAccessor _accessor;
		private bool _tableMade;

		public AttachmentsService(IConnectionInfo connectionInfo)
		{
			_accessor = new DataAccessor(connectionInfo);
		}

		/// <summary>The attachments of the item, in the one table of a new DataSet.</summary>
		public DataSet GetAttachments(DataRow drMinovioItem)
		{
			WorkingSet parameters = ItemParameters(drMinovioItem);
			if (!_tableMade)
			{
				try
				{
					_accessor.ExecuteNonQueryCommand(Create);
				}
				catch (DbException)
				{
					// The database holds the table already.
				}
				_tableMade = true;
			}
			DataTable attachments = _accessor.GetDataTable(Select, parameters);
			attachments.TableName = TableName;

			DataSet dataSet = new DataSet(TableName);
			attachments.DataSet.Tables.Remove(attachments);
			dataSet.Tables.Add(attachments);
			if (_accessor.Provider.GetType().Namespace == "Sage.Data.Pervasive")
				dataSet.ExtendedProperties[PervasiveData] = true;
			return dataSet;
		}

		/// <summary>
		/// Saves the added, changed and removed attachments of the item. An attachment changed or
		/// removed by another user since it was read raises DataUpdateException around the
		/// DBConcurrencyException.
		/// </summary>
		public void UpdateAttachments(DataRow drMinovioItem, DataSet attachments)
		{
			try
			{
				_accessor.UpdateFromDataTable(null, Select, attachments.Tables[0], ItemParameters(drMinovioItem));
			}
			catch (DataConflictException e)
			{
				throw new DataUpdateException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Throws ArgumentException unless the data set's first table has the attachment columns
		/// (without Description and Owner when the data set is flagged as Pervasive data).
		/// </summary>
		public static void ValidateAttachmentsDataSet(DataSet attachments)
		{
			if (attachments.Tables.Count == 0)
				throw new ArgumentException("The attachments data set has no table.", "attachments");
			List<string> required = new List<string>(_columns);
			if (!attachments.ExtendedProperties.Contains(PervasiveData))
				required.AddRange(_notPervasiveColumns);
			foreach (string column in required)
			{
				if (!attachments.Tables[0].Columns.Contains(column))
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The attachments table has no {0} column.", column), "attachments");
			}
		}

		/// <summary>The item's Description where its table has one, else its key values.</summary>
		public static string GetMinovioItemDescription(DataRow drMinovioItem)
		{
			if (drMinovioItem.Table.Columns.Contains("Description") && !drMinovioItem.IsNull("Description"))
				return Convert.ToString(drMinovioItem["Description"], CultureInfo.CurrentCulture);
			return string.Join(" ", KeyValues(drMinovioItem));
		}

		/// <summary>Adds the file to the item's attachments table; Pervasive data keeps no description or owner.</summary>
		public static void AddNewAttachment(bool isPervasiveData, DataRow drMinovioItem, DataTable attachments, string name, string description, string location, DateTime modifiedTime, string user)
		{
			DataRow row = attachments.NewRow();
			row["ItemTable"] = drMinovioItem.Table.TableName;
			row["ItemKey"] = string.Join("|", KeyValues(drMinovioItem));
			row["Name"] = name;
			row["FileModifiedTime"] = modifiedTime;
			row["Location"] = location;
			if (!isPervasiveData)
			{
				row["Description"] = description;
				row["Owner"] = user;
			}
			attachments.Rows.Add(row);
		}

		private static WorkingSet ItemParameters(DataRow drMinovioItem)
		{
			WorkingSet parameters = new WorkingSet();
			parameters.SetValue("@ItemTable", drMinovioItem.Table.TableName);
			parameters.SetValue("@ItemKey", string.Join("|", KeyValues(drMinovioItem)));
			return parameters;
		}

		private static string[] KeyValues(DataRow drMinovioItem)
		{
			DataColumn[] keys = drMinovioItem.Table.PrimaryKey;
			if (keys.Length == 0)
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The item table {0} has no primary key.", drMinovioItem.Table.TableName), "drMinovioItem");
			string[] values = new string[keys.Length];
			for (int i = 0; i < keys.Length; i++)
				values[i] = Convert.ToString(drMinovioItem[keys[i]], CultureInfo.InvariantCulture);
			return values;
		}
	}
}
