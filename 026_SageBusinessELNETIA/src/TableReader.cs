using System;
using System.Data;
using System.Resources;
using System.Collections.Generic;
using Sage.AOF;
using Sage.Data.AOF;
using Sage.Diagnostics;
using Sage.Formatting;

namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// This class was written to read data tables using a metadata driven method.
	/// </summary>
	internal class TableReader
	{
		/// <summary>
		/// Metadata for the move; it supplies the primary table, the command and the per-table
		/// agents and parameters.
		/// </summary>
		private MoveMetaData _data;
		private DataAccessor _dataAccessor;
		private TableMetaData.CommandType _commandType;
		/// <summary>
		/// Rows currently being validated along the recursion path; a row is added before
		/// validation and removed afterwards, so SkipRow sees every ancestor still in progress.
		/// </summary>
		private DataSet _active = new DataSet();
		private ValidationFailureHelper _validationFailureHelper;
		/// <summary>
		/// Set only when the primary table is PJM_MASTER_JOB; it routes related deletes to the
		/// batched list or the alternative delete set instead of the per-row delete set.
		/// </summary>
		private bool canUseSpRelatedTableMetaDataDeleteList = false;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dataAccessor">The mechanism with which the tables are accessed.  It does not matter if the tables are accessed through SQL or Btrieve.</param>
		/// <param name="data">An object containing metadata about the table reading and writing to be done.</param>
		/// <param name="validationFailures">Any validation failures will be reported here.</param>
		public TableReader(DataAccessor dataAccessor, TableMetaData.CommandType commandType, MoveMetaData data, ISectionWithLines validationFailures)
		{
			_dataAccessor = dataAccessor;
			_commandType = commandType;
			_data = data;
			_validationFailureHelper = new ValidationFailureHelper(validationFailures);
		}

		/// <summary>
		/// Use this method to read the primary table for a move.  The table can be defined either by a query (SQL) or command/stored procedure (Btrieve).
		/// </summary>
		public void ReadPrimaryTable(out DataTable table)
		{
			PerfTimer timer = new PerfTimer(PerfTimer.OutputType.Verbose);
			timer.Start();

			table = null;
			table = this._data.PrimaryTable;

			// The flag is never reset to false, so once a PJM_MASTER_JOB read has set it, it stays
			// true for the life of this reader.
			if (table != null && table.TableName != null && table.TableName.Equals("PJM_MASTER_JOB"))
			{
				this.canUseSpRelatedTableMetaDataDeleteList = true;
			}

			// The primary table variable is only initialized if it corresponds to an SQL query.  Initialize in using Btrieve.
			if (table == null)
			{
				// Without a preloaded table, the command is read with no command group and no
				// parameters.
				table = ReadDataTable((string)null, _data.Command, (WorkingSet)null);
			}

			table.TableName = _data.TableName;
			// The key columns are taken from the metadata, not from the source schema, so they may
			// match more than one row.
			table.PrimaryKey = DataSetHelper.PrimaryKey(_data.GetTable(table.TableName), table);

			// Set the AllowDBNulls to true so that there won't be an exception when DataRows are added to another DataTable
			// even though a primary key is not necessarily unique.
			foreach (DataColumn column in table.PrimaryKey)
			{
				column.AllowDBNull = true;
			}

			VerboseTrace.WriteLine(this, "Read primary data table in {0} seconds.", timer.TotalTime);
		}

		/// <summary>
		/// Use this method to read and validate the related tables from a move suite.  Each related table is read and validated, then added to delete or insert lists
		/// as appropriate.  The child related table metadata is also recursively read and validated using this method.
		/// </summary>
		public bool ReadAndValidateRelatedTables(TableMetaData tableData, DataRow row, DataSet insertDataSet, DataSet deleteDataSet, DataSet alternativeDeleteDataSet,
			out List<RelatedTableMetaData> spRelatedTableMetaDataToDeleteList, out List<DataRow> spDataRowToDeleteList, out List<string> spFieldValueToDeleteList)
		{
			// Add the parent record to the active dataset to begin.  Also initialize the spToDelete lists.
			spRelatedTableMetaDataToDeleteList = new List<RelatedTableMetaData>();
			spDataRowToDeleteList = new List<DataRow>();
			spFieldValueToDeleteList = new List<string>();
			// Added before validation so that a child row pointing back to this parent is treated
			// as already in progress and skipped, which prevents endless recursion.
			DataSetHelper.AddRowToDataSet(tableData, row, this._active, true);

			// Assume that the validation was a success - if the original parent record is invalid, detect failure now.
			bool success = false;
			// If the parent itself fails, its children are never read and nothing goes into the
			// insert or delete sets.
			success = ValidateRow(tableData, row);

			if (success)
			{
				// Recursively validate all child records.
				success = ReadAndValidateRelatedRecords(tableData, row, insertDataSet, deleteDataSet, alternativeDeleteDataSet, out spRelatedTableMetaDataToDeleteList, out spDataRowToDeleteList, out spFieldValueToDeleteList);

				// On success the delete entry is added before the transform and the insert entry
				// after it, so the delete uses the row as read while the insert uses the reshaped
				// row.
				if (success)
				{
					if (tableData.SkipDelete == true)
					{
						VerboseTrace.WriteLine(this, "Skipped delete of table:  {0}.", tableData.TableName);
					}
					else
					{
						DataSetHelper.AddRowToDataSet(tableData, row, deleteDataSet, false);
					}

					// The transformer may place extra rows into the insert set before this row is
					// added.
					TransformRow(tableData, row, insertDataSet);
					DataSetHelper.AddRowToDataSet(tableData, row, insertDataSet, true);
				}
				else
				{
					// Rethrow the row context if the related records are invalid.
					string rowDescription = GetDescription(tableData, row);
					// The context line is added only when a descriptor agent produced text;
					// AddContext rejects empty strings.
					if (rowDescription != string.Empty)
					{
						this._validationFailureHelper.AddContext(rowDescription);
					}
				}
			}

			// The row is removed on every path, success or failure, so the active set holds only
			// rows still being processed.
			DataSetHelper.RemoveRowFromDataSet(tableData, row, this._active);

			return success;
		}

		/// <summary>
		/// A recursive method used to read and validate all levels of data related to the parent or primary row.
		/// </summary>
		private bool ReadAndValidateRelatedRecords(TableMetaData parentTableData, DataRow row, DataSet insertDataSet, DataSet deleteDataSet,
			DataSet alternativeDeleteDataSet, out List<RelatedTableMetaData> spRelatedTableMetaDataDeleteList, out List<DataRow> spDataRowDeleteList,
			out List<string> spFieldValueList)
		{
			// Assume that the related records are all valid, and detect when a failure occurrs.
			bool success = true;
			// Each level returns its own lists, and the caller appends them, so the final lists
			// cover the whole subtree in depth-first order.
			spRelatedTableMetaDataDeleteList = new List<RelatedTableMetaData>();
			spDataRowDeleteList = new List<DataRow>();
			spFieldValueList = new List<string>();

			// Iterate through all related tables (an example might be:  Order Header, Order Line).  For each of those related tables, validate the child records individually
			// (another example:  validate each line individually for an order)
			for (int i = 0; i < parentTableData.NumberOfRelatedTables() && success != false; i++)
			{
				DataSet localDeleteDataSet = new DataSet();
				RelatedTableMetaData relatedTableData = parentTableData.GetRelatedTable(i);
				string relatedTableName = relatedTableData.TableName;

				// Avoid doing the Column<#> query when deleting only because the delete query is not as efficient and default settings in other programs will do
				// the delete for us later.
				string fieldValue = relatedTableData.GetFieldValueFromParameters(row);
				bool usingDeleteByWithColumn = true;
				// An empty key value disables the batched delete by column for this table, and the
				// table falls back to per-row deletes.
				if (string.IsNullOrEmpty(fieldValue) == true)
				{
					usingDeleteByWithColumn = false;
				}
				// Avoid causing the data file to be opened when it may not exist.  This is problematic with SQL security and could cause permissions messages that
				// would not normally occur when doing a non-sql to non-sql move.
				if (SourceFileExists(relatedTableData.OptionalFile) == true)
				{
					DataTable relatedTable = ReadDataTable(relatedTableData, row);
					TableMetaData relatedTableMetaData = _data.GetTable(relatedTableName);

					// Validate each related record (an example might be:  validate each line individually of an order) and be prepared to stop validating when a failure occurs.
					for (int j = 0; j < relatedTable.Rows.Count && success != false; j++)
					{
						// An example of a circumstance where a row is skipped is:  Let's say Order Header 15 includes Order Line 27.  However, Order Line 27 is also a separately exported line as shown
						// by a call to View Lines by Criteria.  In this scenario, instead of transferring the Order Line twice, the Order Header function only transfers it once.
						bool skipRow = SkipRow(relatedTableMetaData, relatedTable.Rows[j], insertDataSet);

						if (skipRow == false)
						{
							DataSetHelper.AddRowToDataSet(relatedTableMetaData, relatedTable.Rows[j], this._active, true);
							// A failing row stays unvalidated for the rest of its siblings,
							// because the inner loop also stops on failure.
							success = ValidateRow(relatedTableMetaData, relatedTable.Rows[j]);

							if (success)
							{
								// Recursively validate the child record's related tables.
								List<RelatedTableMetaData> childSpRelatedTableMetaDataDeleteList = new List<RelatedTableMetaData>();
								List<DataRow> childSpDataRowDeleteList = new List<DataRow>();
								List<string> childSpFieldValueList = new List<string>();
								success = ReadAndValidateRelatedRecords(relatedTableMetaData, relatedTable.Rows[j], insertDataSet, deleteDataSet, alternativeDeleteDataSet,
									out childSpRelatedTableMetaDataDeleteList, out childSpDataRowDeleteList, out childSpFieldValueList);
								// Child lists are merged even when the child failed; the caller's
								// success flag decides whether they are used.
								spRelatedTableMetaDataDeleteList.AddRange(childSpRelatedTableMetaDataDeleteList);
								spDataRowDeleteList.AddRange(childSpDataRowDeleteList);
								spFieldValueList.AddRange(childSpFieldValueList);

								if (success)
								{
									if (relatedTableMetaData.SkipDelete == true)
									{
										VerboseTrace.WriteLine(this, "Skipped delete of table:  {0}.", relatedTableMetaData.TableName);
									}
									else if (relatedTableData.UseCommandAgent() || !canUseSpRelatedTableMetaDataDeleteList)
									{
										// Do the delete from the localDeleteDataSet and the other tables will be deleted based upon hard coded commands.
										DataSetHelper.AddRowToDataSet(relatedTableMetaData, relatedTable.Rows[j], localDeleteDataSet, false);
									}
									else
									{
										DataSetHelper.AddRowToDataSet(relatedTableMetaData, relatedTable.Rows[j], alternativeDeleteDataSet, false);
									}

									TransformRow(relatedTableMetaData, relatedTable.Rows[j], insertDataSet);
									DataSetHelper.AddRowToDataSet(relatedTableMetaData, relatedTable.Rows[j], insertDataSet, true);
								}
								else
								{
									// If a child record is invalid, append some context of that record's parent to the validation failure section we're generating.
									string rowDescription = GetDescription(relatedTableMetaData, relatedTable.Rows[j]);
									if (rowDescription != string.Empty)
									{
										this._validationFailureHelper.AddContext(rowDescription);
									}
								}
							}

							DataSetHelper.RemoveRowFromDataSet(relatedTableMetaData, relatedTable.Rows[j], this._active);
						}
						else
						{
							string description = GetDescription(relatedTableMetaData, relatedTable.Rows[j]);
							// If the GetDescription method returns a string that is empty, set it to the first bit of data in the row.
							if (description == string.Empty)
							{
								// Falls back to the first column so the trace line still
								// identifies the row.
								description = relatedTable.Rows[j][0].ToString();
							}
							InfoTrace.WriteLine(this, string.Format("Row skipped: {0}", description));
						}
					} // End of validating individual records from the related table.

					// Deletes are only scheduled when the source actually returned rows for this
					// table.
					bool actuallyFoundRecordInDb = relatedTable.Rows.Count > 0;

					if (actuallyFoundRecordInDb)
					{
						// One batched entry covers every row of this related table for the parent,
						// keyed by fieldValue instead of by individual rows.
						if (!relatedTableData.UseCommandAgent() && usingDeleteByWithColumn && canUseSpRelatedTableMetaDataDeleteList)
						{
							if (relatedTableMetaData.SkipDelete != true)
							{
								spRelatedTableMetaDataDeleteList.Add(relatedTableData);
								spDataRowDeleteList.Add(row);
								spFieldValueList.Add(fieldValue);
							}
						}
						else if (localDeleteDataSet.Tables.Count > 0)
						{
							// Only Tables[0] is copied, on the assumption that localDeleteDataSet
							// holds rows for this single related table.
							for (int j = 0; j < localDeleteDataSet.Tables[0].Rows.Count; j++)
							{
								DataSetHelper.AddRowToDataSet(relatedTableMetaData, localDeleteDataSet.Tables[0].Rows[j], deleteDataSet, false);
							}
						}
					}
				}

			} // End of validating a parent's related tables.

			return success;
		}

		/// <summary>
		/// When a row has already been inserted or is scheduled to be inserted into the destination database, skip the transfer by returning true.
		/// </summary>
		private bool SkipRow(TableMetaData tableData, DataRow row, DataSet insertDataSet)
		{
			DataRow localRow;
			// If the row is found in the insert dataset, then it must have already been inserted OR is scheduled to be inserted during this execution.
			bool skipRow = DataSetHelper.FindRowInDataSet(tableData, row, insertDataSet, out localRow);
			// Also, check if the record is already being inserted.
			if (skipRow == false)
			{
				skipRow = DataSetHelper.FindRowInDataSet(tableData, row, this._active, out localRow);
			}
			return skipRow;
		}

		/// <summary>
		/// Use agents to perform validation of a row that has been read.
		/// </summary>
		private bool ValidateRow(TableMetaData tableData, DataRow row)
		{
			bool success = true;
			
			if (tableData != null)
			{
				IAgent validator = tableData.Validator;
				if (validator != null)
				{
					PerfTimer timer = new PerfTimer(PerfTimer.OutputType.Verbose);
					timer.Start();
					WorkingSet workingSet = new WorkingSet();
					workingSet.AddValue("DataRow", row);
					workingSet.AddValue("IMoveData", this._data.MoveData);

					validator.Activate(workingSet);

					success = (bool)workingSet.GetValue("Valid");
					if (success == false)
					{
						string message = (string)workingSet.GetValue("ErrorMessage");
						string description = GetDescription(tableData, row);

						// AddFailure requires a non-empty description, so the table needs a
						// descriptor agent when its validator can fail.
						this._validationFailureHelper.AddFailure(message, description);
					}
					VerboseTrace.WriteLine(this, "Validated {0} in {1} seconds.", GetDescription(tableData, row), timer.TotalTime);
				}
			}
			return success;
		}

		/// <summary>
		/// Use agents to perform the transformation of a row that has been read.
		/// </summary>
		private void TransformRow(TableMetaData tableData, DataRow row, DataSet insertDataSet)
		{
			if (tableData != null)
			{
				IAgent transformer = tableData.Transformer;
				if (transformer != null)
				{
					PerfTimer timer = new PerfTimer(PerfTimer.OutputType.Verbose);
					timer.Start();
					WorkingSet workingSet = new WorkingSet();
					workingSet.AddValue("DataRow", row);
					workingSet.AddValue("InsertDataSet", new DataSet());
					workingSet.AddValue("IMoveData", this._data.MoveData);

					transformer.Activate(workingSet);

					this.UpdateDataSets(insertDataSet, workingSet);

					VerboseTrace.WriteLine(this, "Transformed {0} in {1} seconds.", GetDescription(tableData, row), timer.TotalTime);
				}
			}
		}

		/// <summary>
		/// Returns string.Empty when there is no metadata or no descriptor agent.
		/// </summary>
		public string GetDescription(TableMetaData tableData, DataRow row)
		{
			string description = string.Empty;
			if (tableData != null)
			{
				IAgent descriptor = tableData.Descriptor;
				if (descriptor != null)
				{
					WorkingSet workingSet = new WorkingSet();
					workingSet.AddValue("DataRow", row);

					descriptor.Activate(workingSet);

					description = (string)workingSet.GetValue("Description");
				}
			}
			return description;
		}

		/// <summary>
		/// After a transformer agent has finished its work, use this method check for any DataSets that need to be transferred into the appropriate
		/// formats.
		/// </summary>
		private void UpdateDataSets(DataSet insertDataSet, WorkingSet workingSet)
		{
			DataSet newInsertDataSet = (DataSet)workingSet.GetValue("InsertDataSet");
			for (int i = 0; i < newInsertDataSet.Tables.Count; i++)
			{
				DataTable insertTable = newInsertDataSet.Tables[i];
				string tableName = insertTable.TableName;
				// Each added table must be named after a table in the move metadata so that its
				// key can be resolved.
				TableMetaData tableData = _data.GetTable(tableName);
				for (int j = 0; j < insertTable.Rows.Count; j++)
				{
					DataSetHelper.AddRowToDataSet(tableData, insertTable.Rows[j], insertDataSet, true);
				}
			}
		}

		/// <summary>
		/// Read a data table using the commands specified in either command or query format in the _data object.
		/// </summary>
		/// <param name="tableData">The parameters of the command being executed.</param>
		private DataTable ReadDataTable(RelatedTableMetaData tableData, DataRow row)
		{
			PerfTimer timer = new PerfTimer(PerfTimer.OutputType.Verbose);
			timer.Start();
			
			DataTable table = null;

			if (tableData.UseCommandAgent() == true)
			{
				IAgent agent = tableData.CommandAgent;
				WorkingSet workingSet = new WorkingSet();
				workingSet.AddValue("DataAccessor", this._dataAccessor);
				workingSet.AddValue("DataRow", row);

				agent.Activate(workingSet);

				table = (DataTable)workingSet.GetValue("DataTable");
				if (table == null)
				{
					// A command agent must return a table; if it returns null, the read fails and
					// no empty result is passed on.
					throw new ApplicationException("Error: the command agent did not return a DataTable");
				}
			}
			else
			{
				WorkingSet workingSet = null;
				if (tableData.ContainsParameters() == true)
				{
					workingSet = tableData.Parameters(row);
				}

				table = ReadDataTable(tableData.CommandGroup, tableData.CommandName, workingSet);
			}
			
			VerboseTrace.WriteLine(this, "Read table {0} in {1} seconds.", tableData.TableName, timer.TotalTime);

			return table;
		}

		/// <summary>
		/// This method is called on the lowest level - the method to use the actual DataAccessor object to fill a DataTable.
		/// </summary>
		private DataTable ReadDataTable(string commandGroup, string commandName, WorkingSet parameters)
		{
			IAgent readTablesAgent = new ReadTableAgent();
			WorkingSet workingSet = new WorkingSet();

			workingSet.AddValue("DataAccessor", _dataAccessor);

			if (commandGroup != null)
			{
				workingSet.AddValue("CommandGroup", commandGroup);
			}

			workingSet.AddValue("CommandName", commandName);

			if (parameters != null)
			{
				workingSet.AddValue("Parameters", parameters);
			}

			readTablesAgent.Activate(workingSet);

			// May return null if the agent sets no "DataTable".
			return (DataTable)workingSet.GetValue("DataTable");
		}

		/// <summary>
		/// Delete a series of rows from various tables.
		/// </summary>
		public void DeleteFromDataTable(List<RelatedTableMetaData> tableDataList, List<DataRow> rowList, List<string> fieldValueList)
		{
			int initialIndex = 0;
			int maxRowsToDeleteAtOnce = 100;

			while (initialIndex < tableDataList.Count)
			{
				bool canUseDeleteByX = true;

				IAgent deleteAgent = new DeleteFromTableAgent();

				PerfTimer timer = new PerfTimer(PerfTimer.OutputType.Verbose);
				timer.Start();

				// Decrease the maxRows if towards the end of the number of rows remaining.
				if (tableDataList.Count - initialIndex < maxRowsToDeleteAtOnce)
				{
					// maxRowsToDeleteAtOnce only ever shrinks, so it is set once for the final
					// batch and the loop then ends.
					maxRowsToDeleteAtOnce = tableDataList.Count - initialIndex;
				}

				// This ugly loop will check if the next n rows are all for the same table.  Our delete by code depends upon maxRows calling the same delete by.
				// The delete by needs to be named <TABLE>_DELETE_BY_<MAX ROWS>.
				for (int i = initialIndex; i < initialIndex + maxRowsToDeleteAtOnce; i++)
				{
					// If the command group is null or the command group and command name do not match, and the code above that the command group is null and the name does not match are
					// not true...
					if (tableDataList[initialIndex].CommandGroup == null || tableDataList[i].CommandGroup == null ||
						!tableDataList[initialIndex].CommandGroup.Equals(tableDataList[i].CommandGroup) || !tableDataList[initialIndex].CommandName.Equals(tableDataList[i].CommandName))
					{
						canUseDeleteByX = false;
					}
				}

				if (canUseDeleteByX == true)
				{
					try
					{
						// Setup parameters
						WorkingSet parameters = new WorkingSet();
						for (int i = 0; i < maxRowsToDeleteAtOnce; i++)
						{
							parameters.AddValue("@Column" + i, fieldValueList[initialIndex + i].ToString());
						}

						// Get the delete by agent
						WorkingSet deleteAgentWS = new WorkingSet();

						deleteAgentWS.AddValue("DataAccessor", _dataAccessor);

						if (tableDataList[initialIndex].CommandGroup != null)
						{
							deleteAgentWS.AddValue("CommandGroup", tableDataList[initialIndex].CommandGroup);
						}

						deleteAgentWS.AddValue("CommandName", tableDataList[initialIndex].CommandName + "_DELETE_BY_" + maxRowsToDeleteAtOnce);

						if (parameters != null)
						{
							deleteAgentWS.AddValue("Parameters", parameters);
						}

						deleteAgent.Activate(deleteAgentWS);
						VerboseTrace.WriteLine(this, "Deleted table {0} in {1} seconds using _DELETE_BY_" + maxRowsToDeleteAtOnce + ".",
							tableDataList[initialIndex].TableName, timer.TotalTime);
					}
					catch
					{
						// If the batched command fails, for example because no procedure exists
						// for this batch size, each entry is deleted by itself with the _DELETE
						// command.
						for (int i = initialIndex; i < initialIndex + maxRowsToDeleteAtOnce; i++)
						{
							DeleteTablesUsing_DELETE(tableDataList[i], rowList[i], deleteAgent);
						}
					}
				}
				else
				{
					// If a different table is encountered while iterating through the n records, let the _DELETE procedure handle it.
					for (int i = initialIndex; i < initialIndex + maxRowsToDeleteAtOnce; i++)
					{
						DeleteTablesUsing_DELETE(tableDataList[i], rowList[i], deleteAgent);
					}
				}

				// Advances by the batch size whichever path ran, so every entry is handled exactly
				// once.
				initialIndex += maxRowsToDeleteAtOnce;
			}
		}

		/// <summary>
		/// This is the only way to delete a row that doesn't have a special delete by because it wasn't in the external table metadata.
		/// </summary>
		private void DeleteTablesUsing_DELETE(RelatedTableMetaData tableData, DataRow row, IAgent agent)
		{
			PerfTimer timer = new PerfTimer(PerfTimer.OutputType.Verbose);
			timer.Start();

			WorkingSet parameters = null;
			if (tableData.ContainsParameters() == true)
			{
				parameters = tableData.Parameters(row);
			}

			WorkingSet workingSet = new WorkingSet();

            workingSet.AddValue("DataAccessor", _dataAccessor);

			if (tableData.CommandGroup != null)
			{
				workingSet.AddValue("CommandGroup", tableData.CommandGroup);
			}

			workingSet.AddValue("CommandName", tableData.CommandName + "_DELETE");

			if (parameters != null)
			{
				workingSet.AddValue("Parameters", parameters);
			}

			agent.Activate(workingSet);
			VerboseTrace.WriteLine(this, "Deleted table {0} in {1} seconds using _DELETE.", tableData.TableName, timer.TotalTime);
		}

		/// <summary>
		/// For any problems with this file existing, assume that it does as we can't tell for certain, and passing back false can cause other problems (non-fatal).
		/// </summary>
		private bool SourceFileExists(string optionalFileName)
		{
			// Assume the file exists, as many times files are specified that will determine for a fact will not or do not exist (data files all over the place).
			bool fileExists = true;

			// A null or empty name skips the check, and the file is treated as existing. With no
			// '.', index is -1 and the whole name is used as the extension.
			if (!string.IsNullOrEmpty(optionalFileName))
			{
				// Get the extension to pass to our support service to figure out where the data file lives.
				int index = optionalFileName.LastIndexOf('.');

				try
				{
					string dataFileExtension = optionalFileName.Substring(index + 1);
					FileLocationServices fileLocationServices = new FileLocationServices();

					// Always use the source file location.
					if (fileLocationServices != null)
					{
						string dataFileLocation = fileLocationServices.GetDataFileLocation(dataFileExtension);
						System.IO.FileInfo optionalFile = new System.IO.FileInfo(System.IO.Path.Combine(dataFileLocation, optionalFileName));
						if (optionalFile != null)
						{
							fileExists = optionalFile.Exists;
						}
					}
				}
				catch (Exception exception)
				{
					ErrorTrace.WriteLine(this, String.Format("An error occurred while trying to determine file path for {0}, the read will NOT be skipped.  Error information: {1}", optionalFileName, exception.Message));
				}				
			}

			return fileExists;
		}
	}
}
