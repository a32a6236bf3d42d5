/*
 * Exposes report operations as a WCF service where callers name each report by a GUID string
 * instead of holding the object. Most instance methods look the report up with GetObject, forward
 * the call to the IReport, and pass any exception to Exceptions.ThrowFaultException together with
 * the call's arguments. Subreports, the database, field definitions, sections and export options
 * are returned as reference strings made by the matching service under the same GUID. Report
 * lifetime is counted in a static dictionary: CreateObject counts one use, IncrementUsageCount
 * adds more, and Close goes through InternalClose, which closes, dereferences and collects the
 * report only when its count reaches zero, and may then shut down the proxy.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
    /// <summary>
    /// InstanceContextMode.Single makes one ReportService instance serve every client call, and
    /// ConcurrencyMode.Single lets only one call run on it at a time. With
    /// UseSynchronizationContext set to true, WCF dispatches calls on the synchronization context
    /// that was current when the host was opened. Report calls through this instance therefore
    /// arrive one after another.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, UseSynchronizationContext = true)]
    internal class ReportService : ServiceBase<ReportService, IReport>, IReportService
    {
        /// <summary>
        /// Guards the usage dictionary. The counting methods are public and static, so code outside
        /// the service's own dispatch can call them. The lock keeps each check, update and read of
        /// a count together.
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// Maps each report object to its number of outstanding uses, found with the dictionary's
        /// default equality comparer. An entry exists only while its count is at least one, because
        /// DecrementUsageCount removes it on reaching zero.
        /// </summary>
        private static Dictionary<IReport, int> _dictNumberReportUsagesDictionary = new Dictionary<IReport, int>();

        public ReportService()
        {
            // No Implementation Required
        }

        /// <summary>
        /// Builds a report through ReportFactory and registers it with a count of one, so a single
        /// later Close brings it to zero and really closes it. Any extra holder of the same report
        /// must add its own use with IncrementUsageCount, or the first Close tears the report down
        /// under it.
        /// </summary>
        public static IReport CreateObject()
        {
            // Create underlying report object
            var res = new ReportFactory().CreateReport();

            // Increase usage count
            IncrementUsageCount(res);

            return res;
        }

        /// <summary>
        /// Adds one use and returns the new count. A report not yet in the dictionary is first
        /// seeded with 0, so its first call returns 1 and a second call returns 2.
        /// </summary>
        public static int IncrementUsageCount(IReport report)
        {
            // Held across the existence check, the increment and the read-back. Two callers
            // counting the same report therefore cannot both read the old value and lose one
            // increment.
            lock (_lock)
            {
                if (!NumberReportUsagesDictionary.ContainsKey(report))
                {
                    NumberReportUsagesDictionary[report] = 0;
                }

                // The value is read back under the same lock, so the returned count is the one
                // this call produced and not a later caller's.
                NumberReportUsagesDictionary[report] = NumberReportUsagesDictionary[report] + 1;
                return NumberReportUsagesDictionary[report];
            }
        }

        /// <summary>
        /// Removes one use and returns the remaining count. With a stored count of 2 it stores and
        /// returns 1, and with a stored count of 1 it removes the entry and returns 0.
        /// </summary>
        public static int DecrementUsageCount(IReport report)
        {
            lock (_lock)
            {
                // A report that was never counted, or was already fully released, also returns 0.
                // InternalClose treats that the same as the last use and goes on to close it.
                if (!NumberReportUsagesDictionary.ContainsKey(report))
                {
                    return 0;
                }
                var count = NumberReportUsagesDictionary[report] - 1;
                // Removing the entry instead of storing 0 means a repeated release of the same
                // report falls into the missing-entry branch and returns 0, so stored counts never
                // go below one.
                if (count == 0)
                {
                    NumberReportUsagesDictionary.Remove(report);
                }
                else
                {
                    NumberReportUsagesDictionary[report] = count;
                }
                return count;
            }
        }

        /// <summary>
        /// Removes a report from the object store and closes it - dereferences it. Calls <see cref="System.GC.Collect()"/> to force code to recycle resources
        /// </summary>
        /// <remarks>If <see cref="ProxyInformation.GlobalKillProxyOnReportClose"/> is set to true, or this report matches the one stored in the fields for <see cref="ProxyInformation.GlobalKillProxyOnReportCloseReport"/> then <see cref="MessagingForm.ShutDownProxy"/> will be called</remarks>
        public static void InternalClose(IReport report)
        {
            // A null report is ignored outright. No count changes and no shutdown check is made.
            if (report != null)
            {
                // The dictionary entry is removed when the count reaches zero, so a further close
                // of the same report finds no entry and gets 0.
                var numReportUsages = DecrementUsageCount(report);

                // Only the release that brings the count to zero does the teardown. Earlier
                // releases just drop one use and leave the report open for its other holders.
                if (numReportUsages == 0)
                {
                    // Captured before Close and DereferenceObject, so the check is made while the
                    // report is still live. Because IReport is an interface type, == compares
                    // references here, and the result is true only when this exact object is the
                    // one stored in ProxyInformation.
                    var reportNeedsToBeKilledSpecial = report == ProxyInformation.GlobalKillProxyOnReportCloseReport;

                    report.Close();

                    // After the report's own Close, the same object is handed to the base class's
                    // DereferenceObject. That call is followed by a forced collection.
                    DereferenceObject(report);

                    // GC.Collect() forces a blocking full collection on every final close. It runs
                    // inside the service call, so the time it takes adds to that call.
                    System.GC.Collect();

                    // Shutdown needs GlobalKillProxyOnReportClose to be true and then either no
                    // report named (null, so any final close qualifies) or this report being the
                    // named one. Example: with the flag true and report R named, closing another
                    // report S to zero leaves the proxy running, while closing R shuts it down.
                    // With the flag false, no close shuts the proxy down.
                    if (ProxyInformation.GlobalKillProxyOnReportClose && ((ProxyInformation.GlobalKillProxyOnReportCloseReport == null) || reportNeedsToBeKilledSpecial))
                    {
                        // Reached only after close, dereference and collection have run, so
                        // shutdown starts after this report's teardown steps.
                        MessagingForm.ShutDownProxy();
                    }
                }
            }
        }

        /// <summary>
        /// Hands internal code the same dictionary the counting methods use. A Dictionary does no
        /// locking of its own, so code going through this property should hold _lock just as
        /// IncrementUsageCount and DecrementUsageCount do.
        /// </summary>
        internal static Dictionary<IReport, int> NumberReportUsagesDictionary
        {
            get { return _dictNumberReportUsagesDictionary; }
        }

        /// <summary>
        /// Loads a file into the report named by the GUID. A failing lookup in GetObject and a
        /// failure inside the report's Load end up in the same catch. The GUID and filename are
        /// passed to ThrowFaultException along with the exception.
        /// </summary>
        public void Load(string strReportGUID, string strReportFilename)
        {
            try
            {
                GetObject(strReportGUID).Load(strReportFilename);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strReportFilename);
            }
        }

        /// <summary>
        /// Same as Load but also passes bReportNeedsUpgradingError through to the report's
        /// two-argument Load, and adds that flag to the fault arguments.
        /// </summary>
        public void Load2(string strReportGUID, string strReportFilename, bool bReportNeedsUpgradingError)
        {
            try
            {
                GetObject(strReportGUID).Load(strReportFilename, bReportNeedsUpgradingError);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strReportFilename, bReportNeedsUpgradingError);
            }
        }

        /// <summary>
        /// Adds bDisplayErrorMessage on top of Load2 and forwards to the three-argument Load. All
        /// four values go to the fault on failure.
        /// </summary>
        public void Load3(string strReportGUID, string strReportFilename, bool bReportNeedsUpgradingError, bool bDisplayErrorMessage)
        {
            try
            {
                GetObject(strReportGUID).Load(strReportFilename, bReportNeedsUpgradingError, bDisplayErrorMessage);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strReportFilename, bReportNeedsUpgradingError, bDisplayErrorMessage);
            }
        }

        /// <summary>
        /// Each call releases exactly one counted use through InternalClose. The report is really
        /// closed only by the call that releases the last use, so each holder should close once.
        /// </summary>
        public void Close(string strReportGUID)
        {
            try
            {
                InternalClose(GetObject(strReportGUID));
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
            }
        }

        /// <summary>
        /// The ref version numbers are filled in by the report and flow back to the caller. On
        /// failure, whatever values they hold at that point are passed to the fault.
        /// </summary>
        public void GetVersion(string strReportGUID, ref int rnMajorVersion, ref int rnMinorVersion)
        {
            try
            {
                GetObject(strReportGUID).GetVersion(ref rnMajorVersion, ref rnMinorVersion);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, rnMajorVersion, rnMinorVersion);
            }
        }

        /// <summary>
        /// Returns a reference string for the subreport, produced by GetReference under the parent
        /// report's GUID, not the object itself. If the report returns no subreport for that name,
        /// the caller gets null.
        /// </summary>
        public string OpenSubreport(string strReportGUID, string strSubreportName)
        {
            try
            {
                var subReport = GetObject(strReportGUID).OpenSubreport(strSubreportName);

                return subReport == null ? null : GetReference(strReportGUID, subReport);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strSubreportName);
                // Reached only if ThrowFaultException returns. The compiler cannot tell that it
                // throws, so each value-returning wrapper ends its catch with a default like this
                // null.
                return null;
            }
        }

        /// <summary>
        /// Both string arrays are passed by ref to the report, so anything it assigns to them goes
        /// back to the client. The flags and the connection type go through unchanged and in the
        /// same order.
        /// </summary>
        public void SetConnectionInformation(string strReportGUID, string strServerName, string strDatabaseName, string strUserID, string strUserPassword, ref string[] saNamesOfReportsWithOverridenServerNames
            , ref string[] saOverrideReportServerNames, bool bUseIntegratedSecurity, bool bSetSubreportConnectionInformation, ConnectionInfoType eType, bool bAllowCustomConnection, bool bUsingDSN)
        {
            try
            {
                GetObject(strReportGUID).SetConnectionInformation(strServerName, strDatabaseName, strUserID, strUserPassword, ref saNamesOfReportsWithOverridenServerNames, ref saOverrideReportServerNames, bUseIntegratedSecurity, bSetSubreportConnectionInformation, eType, bAllowCustomConnection, bUsingDSN);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strServerName, strDatabaseName, strUserID, strUserPassword, saNamesOfReportsWithOverridenServerNames, saOverrideReportServerNames, bUseIntegratedSecurity, bSetSubreportConnectionInformation, eType, bAllowCustomConnection, bUsingDSN);
            }
        }

        /// <summary>
        /// All six values go straight to the report's ModifyConnectionInformation with nothing
        /// checked here. The same values go to the fault on failure.
        /// </summary>
        public void ModifyConnectionInformation(string strReportGUID, string strServerName, string strUserID, string strUserPassword, string strDataFile, string strDataFileSearchPath, bool bSetSubreportConnectionInformation)
        {
            try
            {
                GetObject(strReportGUID).ModifyConnectionInformation(strServerName, strUserID, strUserPassword, strDataFile, strDataFileSearchPath, bSetSubreportConnectionInformation);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strServerName, strUserID, strUserPassword, strDataFile, strDataFileSearchPath, bSetSubreportConnectionInformation);
            }
        }

        /// <summary>
        /// The bool result comes from the report, and the instance name and database name come back
        /// through the ref arguments. Only the GUID and company folder go to the fault, and false
        /// is the fallback.
        /// </summary>
        public bool GetSQLConnectionInformation(string strReportGUID, string strCompanyDataFolder, ref string rstrSQLServerInstanceName, ref string rstrDatabaseName)
        {
            try
            {
                return GetObject(strReportGUID).GetSQLConnectionInformation(strCompanyDataFolder, ref rstrSQLServerInstanceName, ref rstrDatabaseName);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strCompanyDataFolder);
                return false;
            }
        }

        /// <summary>
        /// Forwards the server, database, login and connection type to the report in the order
        /// given.
        /// </summary>
        public void ModifyTableDBConnections(string strReportGUID, string strServerName, string strDatabaseName, string strUserID, string strUserPassword, ConnectionInfoType eConnectionType)
        {
            try
            {
                GetObject(strReportGUID).ModifyTableDBConnections(strServerName, strDatabaseName, strUserID, strUserPassword, eConnectionType);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strServerName, strDatabaseName, strUserID, strUserPassword, eConnectionType);
            }
        }

        /// <summary>
        /// Points one named table at a server and data file. The table name is passed through as
        /// given.
        /// </summary>
        public void SetTableLocation(string strReportGUID, string strTableName, string strServerName, string strDataFile)
        {
            try
            {
                GetObject(strReportGUID).SetTableLocation(strTableName, strServerName, strDataFile);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strTableName, strServerName, strDataFile);
            }
        }

        /// <summary>
        /// Forwards a refresh to the report with no arguments beyond the GUID.
        /// </summary>
        public void Refresh(string strReportGUID)
        {
            try
            {
                GetObject(strReportGUID).Refresh();
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
            }
        }

        /// <summary>
        /// The start and end page numbers go straight to the report's Export. Only the GUID and
        /// bPrompt accompany a failure.
        /// </summary>
        public void Export(string strReportGUID, bool bPrompt, int nStartingPageNumber, int nEndingPageNumber)
        {
            try
            {
                GetObject(strReportGUID).Export(bPrompt, nStartingPageNumber, nEndingPageNumber);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, bPrompt);
            }
        }

        /// <summary>
        /// bSaveDataWithReport is passed through to the report's SaveAs together with the target
        /// filename.
        /// </summary>
        public void SaveAs(string strReportGUID, string strReportFilename, bool bSaveDataWithReport)
        {
            try
            {
                GetObject(strReportGUID).SaveAs(strReportFilename, bSaveDataWithReport);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strReportFilename, bSaveDataWithReport);
            }
        }

        /// <summary>
        /// The driver, printer name and port are handed over as three separate strings, unchanged.
        /// </summary>
        public void SelectPrinter(string strReportGUID, string strPrinterDriver, string strPrinterName, string strPrinterPort)
        {
            try
            {
                GetObject(strReportGUID).SelectPrinter(strPrinterDriver, strPrinterName, strPrinterPort);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strPrinterDriver, strPrinterName, strPrinterPort);
            }
        }

        /// <summary>
        /// PrintOut through PrintOut5 map numbered service operations onto the report's PrintOut
        /// overloads. They take, in turn, a prompt flag only, a copy count, a collated start and
        /// end page, a list of page ranges, and nothing at all.
        /// </summary>
        public void PrintOut(string strReportGUID, bool bPrompt)
        {
            try
            {
                GetObject(strReportGUID).PrintOut(bPrompt);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, bPrompt);
            }
        }

        public void PrintOut2(string strReportGUID, bool bPrompt, int nNumberOfCopies)
        {
            try
            {
                GetObject(strReportGUID).PrintOut(bPrompt, nNumberOfCopies);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, bPrompt, nNumberOfCopies);
            }
        }

        public void PrintOut3(string strReportGUID, bool bPrompt, int nNumberOfCopies, bool bCollated, int nStartPage, int nEndPage)
        {
            try
            {
                GetObject(strReportGUID).PrintOut(bPrompt, nNumberOfCopies, bCollated, nStartPage, nEndPage);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, bPrompt, nNumberOfCopies, bCollated, nStartPage, nEndPage);
            }
        }

        /// <summary>
        /// Each Tuple in listPageRanges is handed to the report as given. No range is checked or
        /// reordered here.
        /// </summary>
        public void PrintOut4(string strReportGUID, bool bPrompt, int nNumberOfCopies, bool bCollated, List<Tuple<int, int>> listPageRanges)
        {
            try
            {
                GetObject(strReportGUID).PrintOut(bPrompt, nNumberOfCopies, bCollated, listPageRanges);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, bPrompt, nNumberOfCopies, bCollated, listPageRanges);
            }
        }

        /// <summary>
        /// Calls the report's parameterless PrintOut, with no prompt flag supplied from here.
        /// </summary>
        public void PrintOut5(string strReportGUID)
        {
            try
            {
                GetObject(strReportGUID).PrintOut();
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
            }
        }

        /// <summary>
        /// hWindow and the int result pass through unchanged. 0 is returned only if the fault call
        /// returns.
        /// </summary>
        public int PrinterSetupEx(string strReportGUID, int hWindow)
        {
            try
            {
                return GetObject(strReportGUID).PrinterSetupEx(hWindow);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, hWindow);
                return 0;
            }
        }

        /// <summary>
        /// Forwards the preview-open flag and current page along with hWindow. The fault receives
        /// hWindow and bReportPreviewOpen but not the page number.
        /// </summary>
        public int PrinterSetupEx2(string strReportGUID, int hWindow, bool bReportPreviewOpen, int nCurrentPageNumber)
        {
            try
            {
                return GetObject(strReportGUID).PrinterSetupEx(hWindow, bReportPreviewOpen, nCurrentPageNumber);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, hWindow, bReportPreviewOpen);
                return 0;
            }
        }

        /// <summary>
        /// The error message and the is-report flag come back through ref arguments from the
        /// report. Their current values are included with the other arguments if the call fails.
        /// </summary>
        public bool EnsureCrystalReportUpgraded(string strReportGUID, string strReportFilename, bool bMustBeCrystalReport, ref string rstrErrorMessage, ref bool rbIsCrystalReport, bool bReportError)
        {
            try
            {
                return GetObject(strReportGUID).EnsureCrystalReportUpgraded(strReportFilename, bMustBeCrystalReport, ref rstrErrorMessage, ref rbIsCrystalReport, bReportError);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strReportFilename, bMustBeCrystalReport, rstrErrorMessage, rbIsCrystalReport, bReportError);
                return false;
            }
        }

        /// <summary>
        /// Asks the report whether the named file needs upgrading. false is the fallback if the
        /// fault call returns.
        /// </summary>
        public bool DoesReportNeedUpgrade(string strReportGUID, string strReportFilename)
        {
            try
            {
                return GetObject(strReportGUID).DoesReportNeedUpgrade(strReportFilename);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strReportFilename);
                return false;
            }
        }

        /// <summary>
        /// Reads the error text Exceptions keeps for this GUID without looking up the report, so it
        /// still answers when GetObject would fail for that GUID. A null text becomes an empty
        /// string for the client.
        /// </summary>
        public string GetLastErrorText(string strReportGUID)
        {
            return Exceptions.GetLastErrorText(strReportGUID) ?? "";
        }

        /// <summary>
        /// Has no try/catch, so an exception from the lookup or the property reaches WCF directly
        /// instead of going through ThrowFaultException.
        /// </summary>
        public int GetMinimumCrystalReportsMajorVersion(string strReportGUID)
        {
            return GetObject(strReportGUID).MinimumCrystalReportsMajorVersion;
        }

        /// <summary>
        /// Same shape as the major-version getter: the exception is not routed through
        /// ThrowFaultException here either.
        /// </summary>
        public int GetMinimumCrystalReportsMinorVersion(string strReportGUID)
        {
            return GetObject(strReportGUID).MinimumCrystalReportsMinorVersion;
        }

        /// <summary>
        /// The database object is turned into a reference by DatabaseService under this report's
        /// GUID. A report without one gives null.
        /// </summary>
        public string GetDatabase(string strReportGUID)
        {
            try
            {
                var database = GetObject(strReportGUID).Database;

                return database == null ? null : DatabaseService.GetReference(strReportGUID, database);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return null;
            }
        }

        /// <summary>
        /// CreateReferences turns the whole collection into an array of reference strings in one
        /// call. A null collection gives a null array, not an empty one.
        /// </summary>
        public string[] GetParameterFieldDefinitions(string strReportGUID)
        {
            try
            {
                var pfds = GetObject(strReportGUID).ParameterFieldDefinitions;

                return pfds == null ? null : ParameterFieldDefinitionService.CreateReferences(strReportGUID, pfds);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return null;
            }
        }

        /// <summary>
        /// Looks up one parameter definition by name. When the report returns none, the result is
        /// null instead of a reference.
        /// </summary>
        public string GetParameterFieldDefinition(string strReportGUID, string strParameterName)
        {
            try
            {
                var pfd = GetObject(strReportGUID).GetParameterFieldDefinition(strParameterName);

                return pfd == null ? null : ParameterFieldDefinitionService.GetReference(strReportGUID, pfd);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strParameterName);
                return null;
            }
        }

        /// <summary>
        /// Same pattern as the parameter definitions, using FormulaFieldDefinitionService for the
        /// formula collection.
        /// </summary>
        public string[] GetFormulaFieldDefinitions(string strReportGUID)
        {
            try
            {
                var fds = GetObject(strReportGUID).FormulaFieldDefinitions;

                return fds == null ? null : FormulaFieldDefinitionService.CreateReferences(strReportGUID, fds);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return null;
            }
        }

        /// <summary>
        /// A formula name the report does not resolve yields null. The name is included in the
        /// fault on failure.
        /// </summary>
        public string GetFormulaFieldDefinition(string strReportGUID, string strFormulaName)
        {
            try
            {
                var ffd = GetObject(strReportGUID).GetFormulaFieldDefinition(strFormulaName);

                return ffd == null ? null : FormulaFieldDefinitionService.GetReference(strReportGUID, ffd);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strFormulaName);
                return null;
            }
        }

        /// <summary>
        /// Sections are returned as an array of reference strings from SectionService, or null when
        /// the report has none.
        /// </summary>
        public string[] GetSections(string strReportGUID)
        {
            try
            {
                var ss = GetObject(strReportGUID).Sections;

                return ss == null ? null : SectionService.CreateReferences(strReportGUID, ss);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return null;
            }
        }

        /// <summary>
        /// Export options become a single reference from ExportOptionsService under the report's
        /// GUID.
        /// </summary>
        public string GetExportOptions(string strReportGUID)
        {
            try
            {
                var exportOptions = GetObject(strReportGUID).ExportOptions;

                return exportOptions == null ? null : ExportOptionsService.GetReference(strReportGUID, exportOptions);
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return null;
            }
        }

        /// <summary>
        /// From here each Set/Get pair writes or reads one report property directly. Getters fall
        /// back to null, 0 or false only if the fault call returns.
        /// </summary>
        public void SetPrinterName(string strReportGUID, string strName)
        {
            try
            {
                GetObject(strReportGUID).PrinterName = strName;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strName);
            }
        }

        public string GetPrinterName(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).PrinterName;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return null;
            }
        }

        /// <summary>
        /// The paper source, size and orientation are plain ints passed to the report as given. No
        /// value is checked here.
        /// </summary>
        public void SetPaperSource(string strReportGUID, int nSource)
        {
            try
            {
                GetObject(strReportGUID).PaperSource = nSource;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, nSource);
            }
        }

        public int GetPaperSource(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).PaperSource;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return 0;
            }
        }

        public void SetPaperSize(string strReportGUID, int nSize)
        {
            try
            {
                GetObject(strReportGUID).PaperSize = nSize;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, nSize);
            }
        }

        public int GetPaperSize(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).PaperSize;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return 0;
            }
        }

        public void SetPaperOrientation(string strReportGUID, int nOrientation)
        {
            try
            {
                GetObject(strReportGUID).PaperOrientation = nOrientation;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, nOrientation);
            }
        }

        public int GetPaperOrientation(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).PaperOrientation;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return 0;
            }
        }

        /// <summary>
        /// The date is assigned to the report's PrintDate as given, and no matching getter is
        /// offered.
        /// </summary>
        public void SetPrintDate(string strReportGUID, DateTime dtDate)
        {
            try
            {
                GetObject(strReportGUID).PrintDate = dtDate;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, dtDate);
            }
        }

        /// <summary>
        /// All four margins are ints written straight to the report in whatever unit it uses.
        /// Nothing is checked here.
        /// </summary>
        public void SetTopMargin(string strReportGUID, int nMargin)
        {
            try
            {
                GetObject(strReportGUID).TopMargin = nMargin;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, nMargin);
            }
        }

        public int GetTopMargin(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).TopMargin;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return 0;
            }
        }

        public void SetBottomMargin(string strReportGUID, int nMargin)
        {
            try
            {
                GetObject(strReportGUID).BottomMargin = nMargin;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, nMargin);
            }
        }

        public int GetBottomMargin(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).BottomMargin;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return 0;
            }
        }

        public void SetLeftMargin(string strReportGUID, int nMargin)
        {
            try
            {
                GetObject(strReportGUID).LeftMargin = nMargin;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, nMargin);
            }
        }

        public int GetLeftMargin(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).LeftMargin;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return 0;
            }
        }

        public void SetRightMargin(string strReportGUID, int nMargin)
        {
            try
            {
                GetObject(strReportGUID).RightMargin = nMargin;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, nMargin);
            }
        }

        public int GetRightMargin(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).RightMargin;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return 0;
            }
        }

        /// <summary>
        /// The formula text is assigned as given. Any parsing or rejection happens inside the
        /// report and reaches the catch like any other failure.
        /// </summary>
        public void SetRecordSelectionFormula(string strReportGUID, string strFormula)
        {
            try
            {
                GetObject(strReportGUID).RecordSelectionFormula = strFormula;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strFormula);
            }
        }

        public string GetRecordSelectionFormula(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).RecordSelectionFormula;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return null;
            }
        }

        /// <summary>
        /// Filename and Name are read-only through this service, since no setter is offered for
        /// either.
        /// </summary>
        public string GetFilename(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).Filename;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return null;
            }
        }

        public string GetName(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).Name;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return null;
            }
        }

        public void SetReportTitle(string strReportGUID, string strTitle)
        {
            try
            {
                GetObject(strReportGUID).ReportTitle = strTitle;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strTitle);
            }
        }

        public string GetReportTitle(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).ReportTitle;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return null;
            }
        }

        public void SetKeywordsInReport(string strReportGUID, string strKeywords)
        {
            try
            {
                GetObject(strReportGUID).KeywordsInReport = strKeywords;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strKeywords);
            }
        }

        public string GetKeywordsInReport(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).KeywordsInReport;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return null;
            }
        }

        /// <summary>
        /// false is also the fallback when the fault call returns, so a false result alone does not
        /// show that the report is not a subreport.
        /// </summary>
        public bool GetIsSubreport(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).IsSubreport;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return false;
            }
        }

        /// <summary>
        /// The enum value is assigned to the report without a range check.
        /// </summary>
        public void SetSelectedLetterheadType(string strReportGUID, LetterheadType eLetterheadType)
        {
            try
            {
                GetObject(strReportGUID).SelectedLetterheadType = eLetterheadType;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, eLetterheadType);
            }
        }

        /// <summary>
        /// DontPrint is the fallback result if the fault call returns.
        /// </summary>
        public LetterheadType GetSelectedLetterheadType(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).SelectedLetterheadType;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return LetterheadType.DontPrint;
            }
        }

        /// <summary>
        /// Stores the image filename on the report as given. No check is made here that the file
        /// exists.
        /// </summary>
        public void SetCustomLetterheadImageFilename(string strReportGUID, string strImageFilename)
        {
            try
            {
                GetObject(strReportGUID).CustomLetterheadImageFilename = strImageFilename;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID, strImageFilename);
            }
        }

        public string GetCustomLetterheadImageFilename(string strReportGUID)
        {
            try
            {
                return GetObject(strReportGUID).CustomLetterheadImageFilename;
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
                return null;
            }
        }

        /// <summary>
        /// Takes only the GUID and forwards to the report's InsertCustomLetterhead. A failure is
        /// faulted with the GUID alone.
        /// </summary>
        public void InsertCustomLetterhead(string strReportGUID)
        {
            try
            {
                GetObject(strReportGUID).InsertCustomLetterhead();
            }
            catch (Exception oEx)
            {
                Exceptions.ThrowFaultException(oEx, strReportGUID);
            }
        }
    }
}
