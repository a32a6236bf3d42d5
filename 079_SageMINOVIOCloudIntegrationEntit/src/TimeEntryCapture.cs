/*
 * Posts time entries and production units from the cloud connector into the local company data and
 * returns a PostEntryResponse with errors, traces and the accepted and rejected items. Each
 * supported method follows one pattern: register the assembly resolver, build a
 * DataConnectionProvider and a payroll or job cost service, check the company data folder,
 * establish the connection, pass the items to the service, then dispose the connection and build
 * the response from the service's own lists. Failures while connecting or sending are recorded as
 * error text; anything thrown outside that step becomes a separate fatal-error response. Equipment
 * cost posting throws instead.
 */
using Sage.ELNETIA.CloudConnector.Integration.Interfaces;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.MINOVIO.CloudIntegration.Common;
using Sage.MINOVIO.DataConnectionProvider;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Cryptography;

namespace Sage.MINOVIO.CloudIntegration.EntityPosting
{
    public class TimeEntryCapture : IEntityPosting, IEntityPostingV2
    {
        /// <summary>
        /// Returns a response on every path: success carries only traces, failure carries errors
        /// and traces, and an exception outside the send step yields a fatal-error response.
        /// </summary>
        public PostEntryResponse<TimeEntry> PostTimeEntry(string username, SecureString password, string dataFolderPath, IEnumerable<TimeEntry> timeEntries)
        {
            // Registers CloudUtility's resolver on the current AppDomain before the connection and
            // service objects are created.
            AppDomain.CurrentDomain.AssemblyResolve += CloudUtility.AssemblyResolveHandler;
            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> traces = new List<string>();
            bool successFul = true;

            try
            {
                // The provider takes the SecureString as is, while the payroll service below gets
                // the password converted to plain text.
                DataConnectionProvider.DataConnectionProvider dataConnection = new DataConnectionProvider.DataConnectionProvider(username, password, dataFolderPath);
                bool connectionEstablished = false;
                using (PayrollService xmitPayrollService = new PayrollService(username, SecurityUtility.ToUnencryptedString(password), dataFolderPath))
                {
                    // The service is handed the method's error and trace lists, but the response
                    // below reads them back through the service's Errors and Traces properties.
                    xmitPayrollService.Errors = errors;
                    xmitPayrollService.Traces = traces;

                    // A null, empty or missing folder skips both the connection and the send. The
                    // formatted message is used as both arguments of the error, the result is
                    // marked failed, and the never-connected provider is disposed here.
                    if (string.IsNullOrEmpty(dataFolderPath) || !Directory.Exists(dataFolderPath))
                    {
                        var errorMessage = string.Format(Common.StringResource.PathForCompanyError, dataFolderPath);
                        errors.Add(new ErrorInformation(errorMessage, errorMessage));
                        successFul = false;
                        dataConnection.Dispose();
                    }
                    else
                    {
                        try
                        {
                            // connectionEstablished becomes true only after EstablishConnection
                            // returns, so the finally block disposes the provider only when a
                            // connection was made. A throw from EstablishConnection reaches the
                            // catch with the flag still false.
                            dataConnection.EstablishConnection();
                            connectionEstablished = true;

                            successFul = xmitPayrollService.SendTransactionsToPayroll(timeEntries);
                        }
                        catch (Exception ex)
                        {
                            // Exceptions from connecting or sending are turned into error and
                            // trace text and do not escape, so a response is still built below.
                            CloudUtility.FormatExceptionText(ex, "", ref errors, ref traces);
                            successFul = false;
                        }
                        finally
                        {
                            if (connectionEstablished)
                            {
                                dataConnection.Dispose();
                            }
                        }
                    }
                    PostEntryResponse<TimeEntry> response;
                    // On success the response holds only the traces; on failure it holds the
                    // errors, a five-minute TimeSpan and the traces.
                    if (successFul)
                    {
                        response = new PostEntryResponse<TimeEntry>(xmitPayrollService.Traces);
                    }
                    else
                    {
                        response = new PostEntryResponse<TimeEntry>(xmitPayrollService.Errors, new TimeSpan(0, 5, 0), xmitPayrollService.Traces);
                    }

                    // Set on both outcomes, including the folder-check failure where nothing was
                    // sent, so these are whatever the service holds at this point.
                    response.AcceptedPostings = xmitPayrollService.AcceptedTimeEntries;
                    response.RejectedPostings = xmitPayrollService.RejectedTimeEntries;

                    return response;
                }
            }
            catch (Exception e)
            {
                // Reached by exceptions outside the inner try, such as those from constructing the
                // provider or service, converting the password, or disposing the service. The
                // collected errors and traces are dropped and replaced by a fixed header, the
                // exception message and, if present, the inner exception's message, with an empty
                // trace list.
                List<ErrorInformation> errInfo = new List<ErrorInformation>();
                errInfo.Add(new ErrorInformation("Fatal error initializing Time Entry:"));
                errInfo.Add(new ErrorInformation(e.Message));
                if (e.InnerException != null)
                {
                    errInfo.Add(new ErrorInformation("***Inner exception:"));
                    errInfo.Add(new ErrorInformation(e.InnerException.Message));
                }
                return new PostEntryResponse<TimeEntry>(errInfo, new TimeSpan(0, 5, 0), new List<string>());
            }
        }

        /// <summary>
        /// Throws for any input before registering the resolver or opening a connection, so it
        /// never returns a response.
        /// </summary>
        public PostEntryResponse<EquipmentCost> PostEquipmentCostEntry(string userName, SecureString password, string dataFolderPath, IEnumerable<EquipmentCost> equipmentCosts)
        {
            // Equipment cost posting is not supported by this integration.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Follows the same steps as PostTimeEntry, with a JobCostService in place of the payroll
        /// service and the production units sent through SendTransactionsToJobCost.
        /// </summary>
        public PostEntryResponse<ProductionUnit> PostProductionUnitEntry(string userName, SecureString password, string dataFolderPath, IEnumerable<ProductionUnit> productionUnits)
        {
            AppDomain.CurrentDomain.AssemblyResolve += CloudUtility.AssemblyResolveHandler;
            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> traces = new List<string>();
            bool successFul = true;

            try
            {
                DataConnectionProvider.DataConnectionProvider dataConnection = new DataConnectionProvider.DataConnectionProvider(userName, password, dataFolderPath);
                bool connectionEstablished = false;
                using (JobCostService xmitJobCostService = new JobCostService(userName, SecurityUtility.ToUnencryptedString(password), dataFolderPath))
                {
                    xmitJobCostService.Errors = errors;
                    xmitJobCostService.Traces = traces;

                    // Same folder check as the time entry flow: a bad path fails the post without
                    // connecting and disposes the provider.
                    if (string.IsNullOrEmpty(dataFolderPath) || !Directory.Exists(dataFolderPath))
                    {
                        var errorMessage = string.Format(Common.StringResource.PathForCompanyError, dataFolderPath);
                        errors.Add(new ErrorInformation(errorMessage, errorMessage));
                        successFul = false;
                        dataConnection.Dispose();
                    }
                    else
                    {
                        try
                        {
                            // As in the time entry flow, the provider is disposed in finally only
                            // if this call returned.
                            dataConnection.EstablishConnection();
                            connectionEstablished = true;

                            successFul = xmitJobCostService.SendTransactionsToJobCost(productionUnits);
                        }
                        catch (Exception ex)
                        {
                            CloudUtility.FormatExceptionText(ex, "", ref errors, ref traces);
                            successFul = false;
                        }
                        finally
                        {
                            if (connectionEstablished)
                            {
                                dataConnection.Dispose();
                            }
                        }
                    }
                    PostEntryResponse<ProductionUnit> response;
                    if (successFul)
                    {
                        response = new PostEntryResponse<ProductionUnit>(xmitJobCostService.Traces);
                    }
                    else
                    {
                        // Failure uses the same five-minute TimeSpan; the accepted and rejected
                        // lists below come from the job cost service's production-unit properties.
                        response = new PostEntryResponse<ProductionUnit>(xmitJobCostService.Errors, new TimeSpan(0, 5, 0), xmitJobCostService.Traces);
                    }

                    response.AcceptedPostings = xmitJobCostService.AcceptedProductionUnits;
                    response.RejectedPostings = xmitJobCostService.RejectedProductionUnits;

                    return response;
                }
            }
            catch (Exception e)
            {
                List<ErrorInformation> errInfo = new List<ErrorInformation>();
                // This fatal-error path uses the same layout and header text as PostTimeEntry and
                // also returns an empty trace list.
                errInfo.Add(new ErrorInformation("Fatal error initializing Time Entry:"));
                errInfo.Add(new ErrorInformation(e.Message));
                if (e.InnerException != null)
                {
                    errInfo.Add(new ErrorInformation("***Inner exception:"));
                    errInfo.Add(new ErrorInformation(e.InnerException.Message));
                }
                return new PostEntryResponse<ProductionUnit>(errInfo, new TimeSpan(0, 5, 0), new List<string>());
            }

        }

        #region IEntityPostingV2 members

        /// <summary>
        /// Same flow as PostTimeEntry for TimeEntryV2 items passed to SendTransactionsToPayroll;
        /// only the accepted and rejected lists differ, read from the service's V2 properties.
        /// </summary>
        public PostEntryResponse<TimeEntryV2> PostTimeEntryV2(string username, SecureString password, string dataFolderPath, IEnumerable<TimeEntryV2> timeEntries)
        {
            AppDomain.CurrentDomain.AssemblyResolve += CloudUtility.AssemblyResolveHandler;
            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> traces = new List<string>();
            bool successFul = true;

            try
            {
                DataConnectionProvider.DataConnectionProvider dataConnection = new DataConnectionProvider.DataConnectionProvider(username, password, dataFolderPath);
                bool connectionEstablished = false;
                using (PayrollService xmitPayrollService = new PayrollService(username, SecurityUtility.ToUnencryptedString(password), dataFolderPath))
                {
                    xmitPayrollService.Errors = errors;
                    xmitPayrollService.Traces = traces;

                    // The folder check, connection handling and exception handling match the other
                    // two posting methods.
                    if (string.IsNullOrEmpty(dataFolderPath) || !Directory.Exists(dataFolderPath))
                    {
                        var errorMessage = string.Format(Common.StringResource.PathForCompanyError, dataFolderPath);
                        errors.Add(new ErrorInformation(errorMessage, errorMessage));
                        successFul = false;
                        dataConnection.Dispose();
                    }
                    else
                    {
                        try
                        {
                            dataConnection.EstablishConnection();
                            connectionEstablished = true;

                            successFul = xmitPayrollService.SendTransactionsToPayroll(timeEntries);
                        }
                        catch (Exception ex)
                        {
                            CloudUtility.FormatExceptionText(ex, "", ref errors, ref traces);
                            successFul = false;
                        }
                        finally
                        {
                            if (connectionEstablished)
                            {
                                dataConnection.Dispose();
                            }
                        }
                    }
                    PostEntryResponse<TimeEntryV2> response;
                    if (successFul)
                    {
                        response = new PostEntryResponse<TimeEntryV2>(xmitPayrollService.Traces);
                    }
                    else
                    {
                        response = new PostEntryResponse<TimeEntryV2>(xmitPayrollService.Errors, new TimeSpan(0, 5, 0), xmitPayrollService.Traces);
                    }

                    // The V2 lists are used here; AcceptedTimeEntries and RejectedTimeEntries are
                    // not read by this method.
                    response.AcceptedPostings = xmitPayrollService.AcceptedV2TimeEntries;
                    response.RejectedPostings = xmitPayrollService.RejectedV2TimeEntries;

                    return response;
                }
            }
            catch (Exception e)
            {
                // Any exception outside the send step ends here, with the same fatal-error layout
                // and empty traces as the other methods.
                List<ErrorInformation> errInfo = new List<ErrorInformation>();
                errInfo.Add(new ErrorInformation("Fatal error initializing Time Entry:"));
                errInfo.Add(new ErrorInformation(e.Message));
                if (e.InnerException != null)
                {
                    errInfo.Add(new ErrorInformation("***Inner exception:"));
                    errInfo.Add(new ErrorInformation(e.InnerException.Message));
                }
                return new PostEntryResponse<TimeEntryV2>(errInfo, new TimeSpan(0, 5, 0), new List<string>());
            }
        }

        #endregion

    }
}
