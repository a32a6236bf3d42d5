namespace Sage.Business.ELNETIA
{
	using System;
	using System.Collections.Generic;
	using System.Data;

	using Sage.Diagnostics;
	using Sage.Threading;
	using Sage.AOF;
	using Sage.Data.AOF;
	using Sage.Formatting;
	using Sage.Data.ELNETIA;

	public class MoveService
	{
		private System.Resources.ResourceManager _resourceManager;
		private MoveMetaData _moveData = null;
		private DataAccessor _destinationDataAccessor;
		private DataAccessor _sourceDataAccessor;

		private IJournal _journal;
		private Sage.Formatting.IFormattingService _formattingService;
		private Sage.Business.ELNETIA.ISectionWithLines
			_moveSummary, _dataMoved, _validationFailures, _databaseErrors;

		/// <summary>
		/// Thread has been passed from AppRuner.  If not null, it allows this class to check to see if the process is canceled.
		/// </summary>
		private Threading.ICancelableThread _thread;
		// Specific data the performance process chain  needs to check if it actually moved anything or if there were no records.
		private bool _atLeastOneRecordWasMoved, _noValidationFailuresOccurred = true, _errorHandled;
		private int _totalPrimaryRowsMoved, _totalPrimaryRowsFailed;
		private string _summary = string.Empty;

		/// <summary>
		/// Constructor
		/// </summary>
		public MoveService()
		{
			this._resourceManager = new System.Resources.ResourceManager("Sage.Business.ELNETIA.StringTable",
				System.Reflection.Assembly.GetExecutingAssembly());
			this._formattingService = new Sage.Business.ELNETIA.FormattingService();
			this._moveSummary = new Sage.Business.ELNETIA.SectionWithLines(this._formattingService);
			this._dataMoved = new Sage.Business.ELNETIA.SectionWithLines(this._formattingService);
			this._validationFailures = new Sage.Business.ELNETIA.SectionWithLines(this._formattingService);
			this._databaseErrors = new Sage.Business.ELNETIA.SectionWithLines(this._formattingService);
		}

		#region Events
		/// <summary>
		/// Occurs when progress is made
		/// </summary>
		public event ProgressUpdateEventHandler ProgressUpdate;
		#endregion

		/// <summary>
		/// Set a thread object passed from the consumer of this Business class so the data moving
		/// process can stop if the user cancels it.
		/// </summary>
		/// <param name="thread">Thread Object passed from AppRunner.</param>
		[CLSCompliant(false)]
		public void SetCancelableThread(Threading.ICancelableThread thread)
		{
			this._thread = thread;
		}

		#region Move
		/// <summary>
		/// Move the data
		/// </summary>
		/// <param name="moveData">Data source to populate using move data</param>
		/// <returns>Whether the move ran to the end without being canceled or failing</returns>
		public bool Move(IMoveData moveData)
		{
			return Move(moveData, (IJournal)null);
		}

		/// <summary>
		/// Move the data
		/// </summary>
		/// <param name="moveData">Data source to populate using move data</param>
		/// <param name="journal">Journal if not null</param>
		/// <returns>Whether the move ran to the end without being canceled or failing</returns>
		public bool Move(IMoveData moveData, IJournal journal)
		{
			DateTime startTime = System.DateTime.Now;
			PerfTimer perf = new PerfTimer(PerfTimer.OutputType.Verbose);
			perf.Start();
			bool hasErrors = false;

			this._journal = journal;
			try
			{
				// Counters and journal sections are not reset here. A second Move on the same
				// instance adds to the earlier figures and lines.
				this._moveData = new MoveMetaData(moveData);
				this._destinationDataAccessor = null;
				this._sourceDataAccessor = null;
				this._atLeastOneRecordWasMoved = false;

				// We start up assuming validation failures won't occur, then are flagged if 1 does.
				// This is needed since there can be many rows of different tables moved.
				this._noValidationFailuresOccurred = true;

				bool processCanceled = MoveData();
				this._summary = UpdateJournalSummary(processCanceled, false, startTime);
				// Move returns true only when MoveData ran to its end without cancellation. A
				// canceled run returns false, and so does any exception caught below.
				hasErrors = !processCanceled;
			}
			catch (System.Exception ex)
			{
				// If the isn't the ExceptionHandler for this Business Class, we know it hasn't been handled yet,
				// So log information and let the consumer of this conducting the move know there's been an error.
				this._summary = UpdateJournalSummary(false, true, startTime);
				// The exception ends here and is not passed on. Callers learn of the failure only
				// through the false result, the journal and the error trace.
				hasErrors = false;

				ErrorTrace.WriteLine(this, ex.Message);
			}
			finally
			{
				// Now that the journal log has been updated with more information, generate it.
				GenerateJournal();
			}

			VerboseTrace.WriteLine(this, "The move process took {0} seconds.", perf.TotalTime);
			return hasErrors;
		}
		#endregion Move

		#region Public Accessors
		/// <summary>
		/// Get the move summary after the move has been completed.
		/// </summary>
		/// <returns>Summary</returns>
		public string MoveSummary()
		{
			return this._summary;
		}
		#endregion

		/// <summary>
		/// Reads the data from the source table and moves it to the destination table
		/// </summary>
		/// <returns>return true if the move was cancelled</returns>
		private bool MoveData()
		{
			try
			{
				// Read data
				TableReader tableReader = new TableReader(this.SourceDataAccessor,
					TableMetaData.CommandType.Source, this._moveData, this._validationFailures); 
				DataTable primaryTable = null;
				
				try
				{
					if (ProgressUpdate != null)
					{
						ProgressUpdate(this, new ProgressUpdateEventArgs(MoveAction.Reading));
					}
					
					tableReader.ReadPrimaryTable(out primaryTable);
				}
				catch (Exception ex)
				{
					this._databaseErrors.AddLine(this._resourceManager.GetString("ERROR_WHILE_READING"));
					// This generic line is added before MoveData's outer handler adds its own
					// message, so a read failure shows both.
					throw ex;
				}

				// Loop through rows
				int totalRows = primaryTable.Rows.Count;
				TimeSpan totalElapsedTime = new TimeSpan(0);
				TableMetaData primaryTableData = this._moveData.GetTable(primaryTable.TableName);
				// Every pass moves the row at index 0, so the loop ends only because MoveRow
				// removes that row from primaryTable. UpdatePrimaryTable removes it when the row
				// is valid, and RemoveRowFromDataTable removes it when it is not. A pass that
				// removed nothing would process the same row again.
				while (primaryTable.Rows.Count > 0)
				{ 
					// For each row loop, see if the Thread has been requested to cancel by the consumer of this 
					// business class.  If so, stop the process.
					if (this._thread != null && this._thread.HasThreadBeenAskedToCancel())
					{
						// Cancellation is checked only between rows, so a row that has started
						// always finishes. Returning here skips FinalCleanup.
						return true;
					}

					// This is the one-based position of the row about to move. With 10 rows read
					// and 3 left it gives 8. UpdatePrimaryTable can remove several rows in one
					// pass, so positions can skip numbers.
					int rowPosition = totalRows - primaryTable.Rows.Count + 1;
					if (ProgressUpdate != null)
					{
						// Report progress by message and percent complete
						ProgressUpdate(this, new ProgressUpdateEventArgs(MoveAction.Moving, rowPosition, totalRows, totalElapsedTime));
					}

					DateTime startTime = System.DateTime.Now;
					MoveRow(primaryTable, 0, tableReader, primaryTableData);
					DateTime endTime = System.DateTime.Now;

					// Elapsed time sums only MoveRow durations and leaves out the progress
					// handlers. The value reported for a row covers the rows before it, so the
					// first report carries zero.
					long newTicks = totalElapsedTime.Ticks + (endTime.Ticks - startTime.Ticks);
					totalElapsedTime = new System.TimeSpan(newTicks);
				}

				// Clean up the data now that all records have been moved
				try
				{
					if (ProgressUpdate != null)
					{
						ProgressUpdate(this, new ProgressUpdateEventArgs(MoveAction.Cleanup));
					}

					// Final cleanup
					FinalCleanup(this.SourceDataAccessor, this.DestinationDataAccessor, this._moveData.MoveData);
				}
				catch (Exception ex)
				{
					this._databaseErrors.AddLine(this._resourceManager.GetString("ERROR_DURING_CLEANUP"));
					throw ex;
				}

				return false;
			}
			catch (Exception ex)
			{
				// Check exception to see if it's critical and handled with a specific message
				DataExceptionHandler handler = new DataExceptionHandler(new DataExceptionHandler.ReportErrorHandler(AddDatabaseErrorToJournal));
				// The handler reports through AddDatabaseErrorToJournal. The exception is still
				// rethrown, so Move records the run as not completed.
				this._errorHandled = handler.HandleException(ex);
				throw ex;
			}
		}

		/// <summary>
		/// Move a row determined from the read
		/// </summary>
		/// <param name="primaryTable">Primary table that contains the row</param>
		/// <param name="rowIndex">Rowt o move</param>
		/// <param name="tableReader">Class that handles reading from a table</param>
		/// <param name="primaryTableData">Meta data for the table</param>
		private void MoveRow(DataTable primaryTable, int rowIndex, TableReader tableReader, TableMetaData primaryTableData)
		{
			PerfTimer perf = new PerfTimer(PerfTimer.OutputType.Verbose);
		
			perf.Start();
			DateTime startTime = System.DateTime.Now;

			// Description for this row
			string rowPersistentCompoundKeyException = string.Empty;
			string description = tableReader.GetDescription(primaryTableData, primaryTable.Rows[rowIndex]);

			try
			{
				// Read the row including all of its related data
				DataSet insertDataSet = new DataSet();
				DataSet deleteDataSet = new DataSet();
				DataSet destinationPCKDataSet = new DataSet();

				//New objects added to optimize the Related Table delete code
				List<RelatedTableMetaData> groupingRelatedTableMetaDataList = null;
				List<DataRow> groupingDataRowList = null;
				List<string> groupingFieldValueList = null;
				
				bool valid = tableReader.ReadAndValidateRelatedTables(primaryTableData, primaryTable.Rows[rowIndex], 
					insertDataSet, deleteDataSet, destinationPCKDataSet, out groupingRelatedTableMetaDataList, 
					out groupingDataRowList, out groupingFieldValueList);
				if (valid == true)
				{
					bool criticalError = false;
					
					// Update the primary table, so when there's a conflict it will give primaryTable a list of the conflicted rows.
					UpdatePrimaryTable(primaryTable, insertDataSet);

					// The destination transaction opens first. Both stay open across the insert,
					// the source delete and the cleanup agent, so all three commit or roll back
					// together.
					this.DestinationDataAccessor.BeginTransaction();
					this.SourceDataAccessor.BeginTransaction();

					try
					{
						// Updates
						SetUpdater setUpdater = new SetUpdater(this.DestinationDataAccessor, 
							TableMetaData.CommandType.Destination, this._moveData);
						setUpdater.Update(insertDataSet, true);

						// Deletes
						SetDeleter setDeleter = new SetDeleter(this.SourceDataAccessor, TableMetaData.CommandType.Source, this._moveData);
						setDeleter.Delete(deleteDataSet);

						Cleanup(this.SourceDataAccessor, this.DestinationDataAccessor,
							insertDataSet, startTime);
					}
					catch (Exception e)
					{
						bool criticalErrorInnerException = false;
						// Every path of this call has already rolled back both transactions.
						// criticalError comes back true when the row was rejected as a conflict or
						// duplicate and the move continues. That value skips the commits, the
						// destination deletes and the journal entry below. Any other error sets
						// criticalErrorInnerException and is rethrown.
						criticalError = DetermineIfErrorShouldStopExecution(e, description,
							criticalError, out criticalErrorInnerException);
						if (criticalErrorInnerException == true)
						{
							throw;
						}
					}

					//Commit the Transactions
					try
					{
						if (!criticalError)
						{
							// Note - the destination Commit must occur before the source Commit. This is intentional.
							DestinationDataAccessor.CommitTransaction();
						}
					}
					catch (Exception ex)
					{
						rowPersistentCompoundKeyException =
							this._resourceManager.GetString("TRANSACTION_COMMIT_ERROR");
						// The destination commit failed, so the source deletes are undone as well
						// and the source keeps its rows.
						SourceDataAccessor.RollbackTransaction();
						throw ex;
					}

					try
					{
						if (!criticalError)
						{
							// By this point the destination commit has already been made. A
							// failure here stops the whole move without undoing that commit.
							SourceDataAccessor.CommitTransaction();
						}
					}
					catch (Exception ex)
					{
						rowPersistentCompoundKeyException =
							this._resourceManager.GetString("TRANSACTION_COMMIT_ERROR");
						throw ex;
					}
					
					// Delete Destination
					try
					{
						if (!criticalError)
						{
							try
							{
								// Group the related rows by table, so each table is handled by a single delete call.
								List<string> groupedTableNames = new List<string>();
								List<List<RelatedTableMetaData>> groupedTableMetaData = new List<List<RelatedTableMetaData>>();
								List<List<DataRow>> groupedDataRows = new List<List<DataRow>>();
								List<List<string>> groupedFieldValues = new List<List<string>>();
								// This relies on the three grouping lists having the same length,
								// with entries at the same index belonging together. Groups keep
								// the order in which each table name first appears.
								for (int index = 0; index < groupingRelatedTableMetaDataList.Count; index++)
								{
									int groupIndex = groupedTableNames.IndexOf(groupingRelatedTableMetaDataList[index].TableName);
									if (groupIndex == -1)
									{
										groupedTableNames.Add(groupingRelatedTableMetaDataList[index].TableName);
										groupedTableMetaData.Add(new List<RelatedTableMetaData>());
										groupedDataRows.Add(new List<DataRow>());
										groupedFieldValues.Add(new List<string>());
										groupIndex = groupedDataRows.Count - 1;
									}

									groupedTableMetaData[groupIndex].Add(groupingRelatedTableMetaDataList[index]);
									groupedDataRows[groupIndex].Add(groupingDataRowList[index]);
									groupedFieldValues[groupIndex].Add(groupingFieldValueList[index]);
								}

								// One task runs per table group, so DeleteFromDataTable can run
								// concurrently for different tables. Any failure arrives as an
								// AggregateException and is handled by the catch below.
								System.Threading.Tasks.Parallel.For(0, groupedTableMetaData.Count, delegate(int temp)
								{
									tableReader.DeleteFromDataTable(groupedTableMetaData[temp],
										groupedDataRows[temp], groupedFieldValues[temp]);
								});
							}
							catch (Exception)
							{
								try
								{
									// This uses a fresh source transaction because the row's
									// earlier transactions are already committed.
									this.SourceDataAccessor.BeginTransaction();
									SetDeleter setDeleter = new SetDeleter(this.SourceDataAccessor, 
										TableMetaData.CommandType.Source, this._moveData);
									setDeleter.Delete(destinationPCKDataSet);

									this.SourceDataAccessor.CommitTransaction();
								}
								catch (Exception exceptionDeleteInsertedItem)
								{
									bool criticalErrorDeleteInsertedItem = false;
									criticalError = DetermineIfErrorShouldStopExecution(exceptionDeleteInsertedItem, description,
										criticalError, out criticalErrorDeleteInsertedItem);
									if (criticalErrorDeleteInsertedItem == true)
									{
										throw;
									}
								}
							}
						}
					}
					catch (Exception ex)
					{
						rowPersistentCompoundKeyException =
							this._resourceManager.GetString("TRANSACTION_COMMIT_ERROR");
						throw ex;
					}

					// Update the journal
					if (!criticalError)
					{
						this._atLeastOneRecordWasMoved = true;
						UpdateJournal(primaryTableData, insertDataSet, tableReader);
					}
				}
				else
				{	
					// Remove the row from the primary table, so it doesn't get processed.
					DataSetHelper.RemoveRowFromDataTable(primaryTableData, primaryTable.Rows[rowIndex], primaryTable);

					// Increment failed counter
					this._totalPrimaryRowsFailed++;

					this._noValidationFailuresOccurred = false;
				}
			}
			catch (Exception ex)
			{
				// If the inner exception has a message, use that as the error message otherwise use the message
				if (ex.InnerException != null)
				{
					// An inner exception message replaces the commit-error label set above.
					rowPersistentCompoundKeyException = ex.InnerException.Message;
				}

				// If there's no exceptions in the database, supply a generic error message
				if (string.IsNullOrEmpty(rowPersistentCompoundKeyException))
				{
					rowPersistentCompoundKeyException = $"Error accessing table {primaryTable.TableName}\n\r";
				}

				string errorMessage =
					string.Format(this._resourceManager.GetString("ERROR_WHILE_MOVING"),
					description, rowPersistentCompoundKeyException);

				string fullErrorMessage = $"{errorMessage}{ex.Message}\n\r";
				this._databaseErrors.AddLine(fullErrorMessage);

				// Rethrowing ends the whole move, and rows after this one are not processed.
				// MoveData's handler then adds its own message to the errors.
				throw ex;
			}

			VerboseTrace.WriteLine(this, "Moving {0} took {1} seconds.", description, perf.TotalTime);
		}

		/// <summary>
		/// Removes all rows in the data set from the primary table so they won't be reprocessed if they failed or for other reasons
		/// </summary>
		/// <param name="primaryTable">Primary table that will be modified</param>
		/// <param name="insertDataSet">Row and related rows that will not be processed in the future</param>
		private void UpdatePrimaryTable(DataTable primaryTable, DataSet insertDataSet)
		{
			DataTable childTable = null;
			// The metadata comes from primaryTable's own name, the same name looked up in
			// insertDataSet.
			TableMetaData childTableData = this._moveData.GetTable(primaryTable.TableName);

			DataSetHelper.FindTableInDataSet(primaryTable.TableName, insertDataSet, out childTable);
			if (childTable != null)
			{
				for (int rowIndex = 0; rowIndex < childTable.Rows.Count; rowIndex++)
				{
					// childTable is not changed by this call. Rows are removed from primaryTable
					// only, so the index loop stays in step.
					DataSetHelper.RemoveRowFromDataTable(childTableData, childTable.Rows[rowIndex], primaryTable);
				}
			}
		}

		/// <summary>
		/// Add a moved record to the journal
		/// </summary>
		/// <param name="primaryTableData">Meta data for the primary table</param>
		/// <param name="insertDataSet">Data read from the source data</param>
		/// <param name="tableReader">Class that handles reading from a table</param>
		private void UpdateJournal(TableMetaData primaryTableData, DataSet insertDataSet, TableReader tableReader)
		{
			// Update journal
			if (this._journal != null)
			{
				// Add the primary entity that was moved
				DataTable primaryTable = null;
				DataSetHelper.FindTableInDataSet(primaryTableData.TableName, insertDataSet, out primaryTable);
				// This assumes insertDataSet contains the primary table. Every primary row in it
				// counts as moved, so one pass can add more than one.
				for (int rowIndex = 0; rowIndex < primaryTable.Rows.Count; rowIndex++)
				{
					string objectDescription = tableReader.GetDescription(primaryTableData, primaryTable.Rows[rowIndex]);
					this._dataMoved.AddLine(objectDescription);
				}

				// Update moved count
				this._totalPrimaryRowsMoved += primaryTable.Rows.Count;
			}
		}

		/// <summary>
		/// Update summary page for the journal.
		/// </summary>
		private string UpdateJournalSummary(bool processCanceled, bool exceptionOccurred, DateTime startTime)
		{
			// If a journal is set, get the summary from the journal, add new information to it and re-set it.
			string summary = string.Empty;
			// Without a journal nothing is added to the summary section, and an empty string is
			// returned, which MoveSummary then returns.
			if (this._journal != null)
			{
				this._moveSummary.AddLine(this._resourceManager.GetString("RESULTS"));

				string singular = FormattingService.ModifyString(this._journal.DataType, FormattingService.Modifier.Capitalize);
				string plural = FormattingService.ModifyString(singular, FormattingService.Modifier.Pluralize);

				// Check to see if the process was finished.
				if (exceptionOccurred)
				{
					// The counts and processing time are still appended after this, since those
					// steps follow the branches.
					AddBulletedSummaryLine(this._resourceManager.GetString("MOVE_DID_NOT_COMPLETE"));
					summary = this._resourceManager.GetString("MOVE_DID_NOT_COMPLETE");
				}
				else if (!processCanceled)
				{
					// Check to see if anything was moved
					if (this._atLeastOneRecordWasMoved)
					{
						// Check to see if ALL records were moved (there was no validation failures)
						if (this._noValidationFailuresOccurred)
						{
							summary = string.Format(this._resourceManager.GetString("MOVE_COMPLETED"), plural);
						}
						else
						{
							// This message should basically be: Move completed, not all records were moved
							summary = string.Format(this._resourceManager.GetString("MOVE_COMPLETED_NOT_ALL_DATA_MOVED"), plural);
						}
					}
					else
					{
						summary = string.Format(this._resourceManager.GetString("MOVE_COMPLETED_NOTHING_MOVED"), plural);
					}
				}
				else
				{
					// The process was canceled.  Add a message saying so.
					AddBulletedSummaryLine(this._resourceManager.GetString("PROCESS_CANCELED"));
					if (this._atLeastOneRecordWasMoved)
					{
						summary = string.Format(this._resourceManager.GetString("MOVE_CANCELED"), plural);
					}
					else
					{
						summary = string.Format(this._resourceManager.GetString("MOVE_CANCELED_NOTHING_MOVED"), plural);
					}
				}

				// Add records number moved
				AddBulletedSummaryLine(string.Format(this._resourceManager.GetString("NUMBER_MOVED"),
					this._totalPrimaryRowsMoved, this._totalPrimaryRowsMoved == 1 ? singular : plural));

				// Add number failed only if it was more than 0.
				if (this._totalPrimaryRowsFailed > 0)
				{
					AddBulletedSummaryLine(string.Format(this._resourceManager.GetString("NUMBER_FAILED"), 
						this._totalPrimaryRowsFailed, this._totalPrimaryRowsFailed == 1 ? singular : plural));
				}

				// Calculate the total amount of time the process took
				TimeSpan timeTaken = System.DateTime.Now.Subtract(startTime);
				// Only the hours and minutes parts are shown here, without rounding.
				if (timeTaken.Hours > 0)
				{
					AddBulletedSummaryLine(string.Format(this._resourceManager.GetString("PROCESSING_TIME_IN_HOURS"), 
						timeTaken.Hours, this._resourceManager.GetString(timeTaken.Hours > 1 ? "HOURS" : "HOUR"), 
						timeTaken.Minutes, this._resourceManager.GetString(timeTaken.Minutes > 1 ? "MINUTES" : "MINUTE")));
				}
				else if (timeTaken.Minutes > 0)
				{
					// Complex calculation required for rounding up/down if seconds was greater or less than 30 seconds.
					int minutes = timeTaken.Minutes;
					// This rounds to the nearest minute: 2 min 30 s shows 3 minutes, and 2 min 29
					// s shows 2.
					if (timeTaken.Seconds >= 30)
					{
						minutes ++;
					}

					AddBulletedSummaryLine(string.Format(this._resourceManager.GetString("PROCESSING_TIME"), minutes , 
						this._resourceManager.GetString(minutes > 1 ? "MINUTES" : "MINUTE")));
				}
				else
				{
					// Under a minute the seconds are shown as they are, always with the SECONDS
					// word.
					AddBulletedSummaryLine(string.Format(this._resourceManager.GetString("PROCESSING_TIME"), timeTaken.Seconds, 
						this._resourceManager.GetString("SECONDS")));
				}
			}

			return summary;
		}

		/// <summary>
		/// Add a bulleted line of data to the Summary report
		/// </summary>
		/// <param name="lineString">line of test to add</param>
		private void AddBulletedSummaryLine(string lineString)
		{
			// Each bullet is indented with five spaces, a bullet sign and three spaces.
			this._moveSummary.AddLine("     •   " + lineString);
		}

		/// <summary>
		/// Dynamically creates / Gets the destination data accessor
		/// </summary>
		private DataAccessor DestinationDataAccessor
		{
			get 
			{
				// The accessor is created on first use from the connection of the current
				// _moveData. It is kept until the next Move call, which creates a new one.
				if (this._destinationDataAccessor == null)
				{
					this._destinationDataAccessor = new DataAccessor(this._moveData.DestinationConnection);
				}

				return this._destinationDataAccessor;
			}
		}

		/// <summary>
		/// Dynamically creates / Gets the source data accessor
		/// </summary>
		private DataAccessor SourceDataAccessor
		{
			get 
			{
				// The accessor is created on first use from the connection of the current
				// _moveData. It is kept until the next Move call, which creates a new one.
				if (this._sourceDataAccessor == null)
				{
					this._sourceDataAccessor = new DataAccessor(this._moveData.SourceConnection);
				}

				return this._sourceDataAccessor;
			}
		}

		#region Agents
		/// <summary>
		/// Calls the cleanup agent, after the move is complete
		/// </summary>
		/// <param name="source">Source Accessor</param>
		/// <param name="destination">Destination Accessor</param>
		/// <param name="insertDataSet">Dataset of readed data</param>
		/// <param name="moveRowStart">date/time that row move was started</param>
		private void Cleanup(DataAccessor source, DataAccessor destination, DataSet insertDataSet, DateTime moveRowStart)
		{
			IAgent agent = this._moveData.CleanupAgent;
			// The agent is called while both row transactions are open. With no cleanup agent the
			// row commits without extra work.
			if (agent != null)
			{
				PerfTimer perf = new PerfTimer(PerfTimer.OutputType.Verbose);
				perf.Start();
				WorkingSet ws = new WorkingSet();
				ws.AddValue("SourceDataAccessor", source);
				ws.AddValue("DestinationDataAccessor", destination);
				ws.AddValue("InsertDataSet", insertDataSet);
				ws.AddValue("MoveRowStart", moveRowStart);
				agent.Activate(ws);
				VerboseTrace.WriteLine(this, "Cleanup took {0} seconds.", perf.TotalTime);
			}
		}

		/// <summary>
		/// Calls the Moveendit agent, after the move is complete
		/// </summary>
		/// <param name="source">Source Accessor</param>
		/// <param name="destination">Destination Accessor</param>
		/// <param name="moveData">Move data</param>
		private void FinalCleanup(DataAccessor source, DataAccessor destination,
			IMoveData moveData)
		{
			// This runs once after the last row, outside any row transaction. It does not run at
			// all when the move is canceled or fails.
			IAgent agent = this._moveData.FinalCleanupAgent;
			if (agent != null)
			{
				PerfTimer perf = new PerfTimer(PerfTimer.OutputType.Verbose);
				perf.Start();
				WorkingSet ws = new WorkingSet();
				ws.AddValue("SourceDataAccessor", source);
				ws.AddValue("DestinationDataAccessor", destination);
				ws.AddValue("IMoveData", moveData);
				agent.Activate(ws);
				VerboseTrace.WriteLine(this, "Final cleanup took {0} seconds.", perf.TotalTime);
			}
		}
		#endregion Agents

		#region Generate Journal
		/// <summary>
		/// If a journal is set, Build and print/save it based on the criteria, and update the journal status
		/// </summary>
		private void GenerateJournal()
		{
			PerfTimer perf = new PerfTimer(PerfTimer.OutputType.Verbose);
			perf.Start();

			if (_journal != null)
			{
				try
				{
					JournalService service = BuildJournal();

					// Print
					if (this._journal.Settings != null)
					{
						service.Print(this._journal.Settings);
						this._journal.Status = JournalStatus.SuccessfullyPrinted;
					}
					// Save
					else if (this._journal.FilePath != null)
					{
                        // FilePath is replaced with the path returned by SaveToFile.
                        _journal.FilePath = service.SaveToFile(_journal.FilePath, true);
						_journal.Status = JournalStatus.SuccessfullySaved;
					}
					else
					{
						// This is thrown into the catch below, which records FiledToSave because
						// Settings is null.
						throw new System.ApplicationException("Either the Settings or the FilePath and FileType properties must be set.");
					}
				}
				catch (System.Exception ex)
				{
					// Update journal status
					if (this._journal.Settings != null)
					{
						this._journal.Status = JournalStatus.FailedToPrint;
					}
					else
					{
						this._journal.Status = JournalStatus.FiledToSave;
					}

					// Journal failures are traced and recorded in Status but never reach Move's
					// caller.
					ErrorTrace.WriteLine(this, ex.Message);
				}
			}
			
			VerboseTrace.WriteLine(this, "Generating the log took {0} seconds.", perf.TotalTime);
		}

		/// <summary>
		/// Build the complete Journal using all sections set, including the main header/footer, and summary report.
		/// </summary>
		/// <returns>The journal service holding all sections</returns>
		private Sage.Business.ELNETIA.JournalService BuildJournal()
		{
			Sage.Business.ELNETIA.JournalService service = new JournalService();
			
			// The sections follow in this order: criteria, summary, database errors, validation
			// failures, moved items.
			AddJournalHeader(service);
			AddJournalFooter(service);
			
			// Add criteria if any exists
			if (_journal.CriteriaDescription != string.Empty)
			{
				ISectionWithLines sectionWithCriteria = new SectionWithLines(this._formattingService);
				sectionWithCriteria.AddLine(_journal.CriteriaDescription);
				sectionWithCriteria.AddBlankLine();
				service.AddSection((ISection)sectionWithCriteria);
			}

			//Build Summary page.
			this._moveSummary.AddBlankLine();
			service.AddSection((ISection)this._moveSummary);

			AddJournalSection(_databaseErrors, this._resourceManager.GetString("ERRORS"),
				this._resourceManager.GetString("ERRORS_CONT"), service, true);

			// Both titles below are formatted with the pluralized DataType.
			string singular = FormattingService.ModifyString(_journal.DataType, FormattingService.Modifier.Pluralize);
			string plural = string.Format(this._resourceManager.GetString("VALIDATION_FAILURES"), singular);
			string pluralContinue = string.Format(this._resourceManager.GetString("VALIDATION_FAILURES_CONT"), singular);
			AddJournalSection(_validationFailures, plural, pluralContinue, service, true);

			plural = string.Format(this._resourceManager.GetString("MOVED"), singular);
			pluralContinue = string.Format(this._resourceManager.GetString("MOVED_CONT"), singular);
			AddJournalSection(_dataMoved, plural, pluralContinue, service, false);

			return service;
		}

		/// <summary>
		/// Adds the header to the Journal Report
		/// </summary>
        private void AddJournalHeader(JournalService service)
		{
			JournalStringFormat format = new JournalStringFormat();
			format.Bold = true;

			SectionWithColumns headerSection = new SectionWithColumns(_formattingService);
			// The header is split 65 to 35 between the title and date columns.
			headerSection.AddColumn("title", 65);
			headerSection.AddColumn("date", 35);
			ISection section = headerSection;


			section.Columns["title"].AddText(_journal.Title, format);

			System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
			stringFormat.Alignment = System.Drawing.StringAlignment.Far;

			JournalStringFormat format2 = new JournalStringFormat(stringFormat, false, false, false);
			// The "g" format gives the current culture's short date and short time.
			section.Columns["date"].AddText(DateTime.Now.ToString("g"), format2);
			section.Columns["title"].AddText(" ");

			service.AddHeader(section);
		}

		/// <summary>
		/// Adds the Footer to the Journal Report
		/// </summary>
        private void AddJournalFooter(JournalService service)
		{
            SectionWithLines footer = new SectionWithLines(_formattingService);
            System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
            JournalStringFormat format = new JournalStringFormat(stringFormat, false, false, false);
            format.Format.Alignment = System.Drawing.StringAlignment.Center;
            footer.AddLine(this._resourceManager.GetString("PAGE_NUMBER"), format);
            service.AddFooter(footer);
		}

		/// <summary>
		/// Adds a Journal Section to the journal  
		/// </summary>
        private void AddJournalSection(ISectionWithLines sectionWithLines, string title,
			string continueTitle, JournalService service, bool addBlankLine)
        {
			var section = (ISection)sectionWithLines;
            // Sections with no lines are left out of the journal entirely.
            if (section.GetRowCount() > 0)
            {
				var format = new JournalStringFormat();
				format.Bold = true;
                sectionWithLines.SetTitle(title, false, format);
                sectionWithLines.SetContinueTitle(continueTitle, format);
                if (addBlankLine)
                {
                    sectionWithLines.AddBlankLine();
                }

                service.AddSection(section);
            }
        }
		#endregion Generate Journal

		#region Validation Methods
		/// <summary>
		/// Called when database errors occur
		/// </summary>
		/// <param name="message">message</param>
		/// <param name="ex">original exception</param>
		private void AddDatabaseErrorToJournal(string message, Exception ex)
		{
			bool isMarshalledDataException = false;
			Exception exCurrent = ex;

			// This walks the inner-exception chain. The first TSMarshalDataException carrying one
			// of the four codes below replaces message and stops the walk. Other codes keep the
			// walk going, and if none match, the handler's message is logged as given.
			while (exCurrent != null && isMarshalledDataException == false)
			{
				if (exCurrent is Sage.Data.ELNETIA.Transactional.TSMarshalDataException)
				{
					Sage.Data.ELNETIA.Transactional.TSMarshalDataException tsTable = (Sage.Data.ELNETIA.Transactional.TSMarshalDataException)exCurrent;
					tsErrorCodes errorCode = tsTable.GetErrorCode();
					string operation = tsTable.GetOperation();
					switch(errorCode)
					{
						case tsErrorCodes.EO_LOCKED:
							message = string.Format(this._resourceManager.GetString("FILE_IN_USE"), operation);
							isMarshalledDataException = true;
							break;
						case tsErrorCodes.EO_CORRUPT:
							message = string.Format(this._resourceManager.GetString("FILE_CORRUPT"), operation);
							isMarshalledDataException = true;
							break;
						case tsErrorCodes.EO_INCOMPATIBLE_VERSION:
							message = string.Format(this._resourceManager.GetString("FILE_INCOMPATIBLE"), operation);
							isMarshalledDataException = true;
							break;
						case tsErrorCodes.EO_SECURITY: 
							message = string.Format(this._resourceManager.GetString("FILE_SECURITY_VIOLATION"), operation);
							isMarshalledDataException = true;
							break;
					}
				}

				exCurrent = exCurrent.InnerException;
			}

			// Add to log
			this._databaseErrors.AddLine(message);
		}

		/// <summary>
		/// Helper method to roll back the transactions and record a validation failure when the error allows the move to continue.
		/// </summary>
		/// <param name="e">The original exception object.</param>
		/// <param name="description">Row description.</param>
		/// <param name="bRollbackAndContinue">Whether it's safe to rollback and continue execution.</param>
		/// <param name="criticalError">Whether execution should stop or keeping going</param>
		private bool DetermineIfErrorShouldStopExecution(Exception e, string description,
			bool bRollbackAndContinue, out bool criticalError)
		{
			string validationFailure = string.Empty;
			criticalError = false;

			Exception innerException = e.InnerException;
			// Only the direct InnerException is tested, not e itself or deeper ones. A conflict
			// always lets the move continue. A ConstraintException does so only when
			// RejectDuplicateAndContinue is set.
			if (innerException is DataConflictException
				|| (innerException is System.Data.ConstraintException && this._moveData.MoveData.RejectDuplicateAndContinue))
			{
				bRollbackAndContinue = true;

				if (innerException is DataConflictException)
				{
					validationFailure = string.Format(
						this._resourceManager.GetString("DATA_CONFLICT_EXCEPTION"), description);
				}
				else
				{
					validationFailure = string.Format(
						this._resourceManager.GetString("DATA_CONSTRAINT_EXCEPTION"), description, e.InnerException.Message);
				}

				ISection iSection = this._validationFailures as ISection;
				// A blank line separates entries, but none precedes the first.
				if (iSection.GetRowCount() > 0)
				{
					this._validationFailures.AddBlankLine();
				}

				this._validationFailures.AddLine(validationFailure);

				// In both branches the destination rolls back before the source.
				this.DestinationDataAccessor.RollbackTransaction();
				this.SourceDataAccessor.RollbackTransaction();
				this._totalPrimaryRowsFailed++;
				this._noValidationFailuresOccurred = false;
			}
			else
			{
				this.DestinationDataAccessor.RollbackTransaction();
				this.SourceDataAccessor.RollbackTransaction();
				criticalError = true;
			}
			// This returns the value passed in unless a conflict or duplicate set it to true.
			// MoveRow passes false, so true here means the row was rejected and the move goes on.
			return bRollbackAndContinue;
		}

		#endregion Validation Methods
	}
}
