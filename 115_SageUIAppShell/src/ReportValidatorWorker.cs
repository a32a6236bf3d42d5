/*
 * Validates a Crystal report file on a separate thread before it becomes a shell task. The report
 * is rejected if it cannot be loaded, if it has parameters that are not allowed, or if it needs an
 * upgrade. Otherwise a CrystalReportTask is built and titled from the report's summary info. After
 * a single run, either ReportTask is set and ErrorMessage is null, or ReportTask is null and
 * ErrorMessage holds the reason. Read both only after ValidationCompleted fires.
 */
using System;
using System.IO;
using System.Threading;

using Sage.UI.AppShell;
using Sage.Business.Reporting;
using Sage.MINOVIO.Core.Reporting;
using Sage.Diagnostics;
using CrystalDecisions.CrystalReports.Engine;

namespace Sage.UI.AppShell
{
    class ReportValidatorWorker
    {
        private bool               m_allowParameters;
        private IAppShell          m_appShell;
        private string             m_filename;

        private CrystalReportTask  m_reportTask;

        private Thread             m_reportThread;
        private string             m_errorMessage;

        public event EventHandler ValidationCompleted;

        public ReportValidatorWorker(bool allowParameters, IAppShell appShell, string filename)
        {
            m_allowParameters = allowParameters;
            m_appShell        = appShell;
            m_filename        = filename;
        }

        #region Properties
        
        public CrystalReportTask ReportTask
        {
            get { return m_reportTask; }
        }

        public string ErrorMessage
        {
            get { return m_errorMessage; }
        }

        #endregion

        #region Public Interface 
        
        /// <summary>
        /// Starts a new foreground thread and returns at once; that thread keeps the process alive
        /// until validation ends.
        /// </summary>
        public void Exec()
        {
            m_reportThread = new Thread(new ThreadStart(execThread));
            m_reportThread.Start();

        }

        #endregion

        #region Implementation 

        private void execThread()
        {
            
            try
            {
                Report report = new Report();

                if (report.Load(m_filename))
                {
                    // A report with one or more parameters is rejected unless parameters are
                    // allowed, and no task is created.
                    if (report.Parameters.GetParameterCount() > 0 && !m_allowParameters)
                        m_errorMessage = String.Format(Strings.ReportContainsParameters, m_filename);
                    else
                    {
                        Sage.MINOVIO.Core.Reporting.ReportFactory rFactory = new Sage.MINOVIO.Core.Reporting.ReportFactory();
                        Sage.MINOVIO.Core.Reporting.IReport iReport = rFactory.CreateReport();
                        // An upgrade is reported as an exception, so the catch block formats and
                        // logs the message.
                        if (iReport.DoesReportNeedUpgrade(m_filename))
                        {
                            throw new ApplicationException(String.Format(Strings.CrystalReportNeedsUpgradingErrorMessageFormat, m_filename));
                        }
                        m_reportTask = new CrystalReportTask();
                        m_reportTask.Initialize(m_appShell, m_filename);

                        // Replaces the file-based names with the report title; see getReportTitle.
                        m_reportTask.ShortName = getReportTitle(report);
                        m_reportTask.LongName  = m_reportTask.ShortName;
                    }
                }
                else
                    m_errorMessage = Strings.ReportDoesNotUseCrystalReportsFormat;
            }
            catch (Exception e)
            {
                // Prefers the inner exception's message, formatted with the file name; otherwise
                // it uses the outer message, as happens for the upgrade error.
                if (e.InnerException != null)
                    m_errorMessage = String.Format(Strings.ReportCouldNotBeOpenedFormat, m_filename, e.InnerException.Message);
                else
                    m_errorMessage = String.Format(Strings.ErrorOccuredVerifyingReportFormat, e.Message);

                // Clears any task created before the failure, so a failed run never exposes a
                // half-initialized task.
                m_reportTask = null;
                EventLogger.WriteMessage(@"Crystal Reports Verification", m_errorMessage, MessageType.Error);
            }
            finally
            {
                // Fires on the worker thread whatever the outcome, so handlers must marshal to the
                // UI thread before touching controls.
                FireValidationCompleted();
            }
        }

        /// <summary>
        /// Gets a report's title.
        /// </summary>
        /// <param name="report">Report from which to retrieve report title.</param>
        /// <returns>The report title.</returns>
        private string getReportTitle(Report report)
        {
            //Return the title in the report's summary properties.
            string title = string.Empty;
            // Checks each link in the chain, so a report without a document or summary info falls
            // back to the file name.
            if (report != null && report.Document != null && report.Document.SummaryInfo != null)
            {
                title =  report.Document.SummaryInfo.ReportTitle;
            }
            //If the report has no title, return the name of the file.
            if (string.IsNullOrEmpty(title))
            {
                // Example: with no summary title, "C:\Reports\Sales.rpt" gives "Sales".
                return Path.GetFileNameWithoutExtension(m_filename);
            }
            else
            {
                return title;
            }
        }

        protected void FireValidationCompleted()
        {
            if (ValidationCompleted != null)
                ValidationCompleted(this, EventArgs.Empty);
        }
        #endregion
    }
}
