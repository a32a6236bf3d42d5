using System;
using System.ServiceModel;
using System.Windows.Forms;

using Sage.MINOVIO.Core;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// Provides a service contract for a report user control
	/// </summary>
	[ServiceBehavior(
		InstanceContextMode = InstanceContextMode.Single,
		ConcurrencyMode = ConcurrencyMode.Single,
		UseSynchronizationContext = true)]
	public class ReportUserControlService :
		ServiceBase<ReportUserControlService, Sage.MINOVIO.Core.IReportUserControl>,
		IReportUserControlService
	{
		#region ReportUserControlService Constructor

		/// <summary>
		/// ReportUserControlService constructor
		/// </summary>
		public ReportUserControlService()
		{
		}

		#endregion
		#region CreateObject

		/// <summary>
		/// Create a report user control
		/// </summary>
		/// <returns>a report user control</returns>
		public static Sage.MINOVIO.Core.IReportUserControl CreateObject()
		{
			// The host form is created through the messaging form, so every operation below
			// reaches a form bound to that form's UI thread; the GUID-keyed calls cast the stored
			// object back to ReportUserControlHostForm and fail if CreateObject ever returns
			// another type.
			return MessagingForm.CreateReportUserControlHostForm();
		}

		#endregion

		#region GetWindowHandle

		/// <summary>
		/// Return the window handle associated with a report user control
		/// </summary>
		/// <param name="strReportUserControlGUID"></param>
		/// <returns>window handle of assocaited report user control</returns>
		public System.IntPtr GetWindowHandle(string strReportUserControlGUID)
		{
			// Reading Handle creates the window if it does not exist yet, so the first call here
			// fixes the handle on whatever thread runs it; the zero return is only reached if
			// ThrowFaultException returns instead of throwing.
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);

				// return associate window handle
				return form.Handle;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return invalid window hanlde
				return System.IntPtr.Zero;
			}
		}

		#endregion        
		#region SetOpacity

		/// <summary>
		/// Set the opacity
		/// </summary>
		/// <param name="strReportUserControlGUID"></param>
		/// <param name="dOpacity"></param>
		public void SetOpacity(string strReportUserControlGUID, double dOpacity)
		{
			// An unknown GUID or a failed cast lands in the catch and is turned into a fault
			// carrying the GUID and the requested opacity.
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				// Invoke blocks until the UI thread runs the delegate, so the call returns only
				// after the opacity is applied, and an exception thrown inside the delegate comes
				// back here to reach the catch below.
				form.Invoke(new Action(() =>
				{
					// set opacity
					form.Opacity = dOpacity;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, dOpacity);
			}
		}     
        #endregion
        #region GetOpacity

        /// <summary>
        /// Get the opacity
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns>report user control opacity</returns>
        public double GetOpacity(string strReportUserControlGUID)
		{
			// Unlike the setter, this reads Opacity on the calling thread without Invoke; the
			// service runs with the synchronization context so this normally is the UI thread, but
			// the setter and getter must agree if that changes.
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);

				// return opacity
				return form.Opacity;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return invalid opacity
				return 0;
			}
		}  
        #endregion
        #region SetReportSource

        /// <summary>
        /// Pass in the report source and view report.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        public void SetReportSource(string strReportUserControlGUID)
		{
			// The report to view must already be on the form; this only tells the form to bind its
			// current source.
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				// Marshalled to the UI thread because binding a report source touches viewer
				// controls.
				form.Invoke(new Action(() =>
				{
					// set report source
					form.SetReportSource();
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);
			}
		}

        #endregion
        #region RefreshReport

        /// <summary>
        /// Refreshes the report and rebuilds the entire report object model in memory. You might not need to use this method if you’ve set the
        /// EnableRefresh property to true – this will automatically enable the refresh button in the control’s toolbar. However, if you used the
        /// DisplayToolbar property to turn off the toolbar (set to false), you could use the RefreshReport() method to implement your own
        /// custom refresh mechanism in your application.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        public void RefreshReport(string strReportUserControlGUID)
		{
			// Each forwarding method follows the same shape: look up by GUID, cast, Invoke on the
			// UI thread, and turn any failure into a fault that names the arguments.
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				// Rebuilding the report can run long, and Invoke holds the service call open until
				// it finishes.
				form.Invoke(new Action(() =>
				{
					// refresh report
					form.RefreshReport();
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);
			}
		}

        #endregion   
        #region LoadReportDocument

        /// <summary>
        /// Load a report document to the report control from a file path (local file system or UNC)
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <param name="strReportFilename">report filename</param>
        public void LoadReportDocument(
			string strReportUserControlGUID,
			string strReportFilename)
		{
			// The filename is passed through as given; resolving local and UNC paths happens
			// inside the form.
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				// Loading replaces the viewer content, so it must run on the form's thread.
				form.Invoke(new Action(() =>
				{
					// load report document
					form.LoadReportDocument(strReportFilename);
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, strReportFilename);
			}
		}

        #endregion
        #region RefreshReportDocumentData

        /// <summary>
        /// Refreshes the report records retrieved from the database but does not check the database server for a new instance of the report. 
        /// You may want to use this method for scenarios in which you might have programmatically changed the report’s data or parameters 
        /// dynamically and you don’t want your actual report to the read by ELNETIA first. The calling of this method is more efficient than the 
        /// RefreshReport method since the report is not reprocessed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        public void RefreshReportDocumentData(string strReportUserControlGUID)
		{
			// Lighter than RefreshReport; the form reloads records without reprocessing the
			// report.
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				// Runs on the UI thread because the viewer redraws with the new data.
				form.Invoke(new Action(() =>
				{
					// refresh report document data
					form.RefreshReportDocumentData();
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);
			}
		}

        #endregion
        #region ExportReport

        /// <summary>
        /// This method prompts your end user to select where he or she would like to save the current report in the viewer.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        public void ExportReport(string strReportUserControlGUID)
		{
			// The save prompt is modal, so this call does not return to the client until the user
			// closes it.
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				// A dialog must be shown from the thread that owns the form.
				form.Invoke(new Action(() =>
				{
					// export report
					form.ExportReport();
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);
			}
		}

        #endregion     
        #region SetReportDocumentTableLocationsAndUserCredentials

        /// <summary>
		/// Sets the report document table locations and user credentials (user id and password).
		/// </summary>
		/// <param name="strReportUserControlGUID"></param>
		/// <param name="strServerName"></param>
		/// <param name="strTableNamePrefix">if null, any table with a table name matching any table within the report document is updated with a new server name, user id, password, and include subreports setting</param>
		/// <param name="strNewTableNamePrefix">if null, any subreport name matching any subreport name within the report document is updated with a new server name, user id, password, and include subreports setting</param>
		/// <param name="strUserID"></param>
		/// <param name="strPassword"></param>
		/// <param name="bIncludeSubReports">determines whether the specified settings have to be applied to subreports in a report.</param>
		public void SetReportDocumentTableLocationsAndUserCredentials(
			string strReportUserControlGUID,
			string strServerName,
			string strTableNamePrefix,
			string strNewTableNamePrefix,
			string strUserID,
			string strPassword,
			bool bIncludeSubReports)
		{
			// Null prefixes are passed through unchanged; the form treats null as a match against
			// every table or subreport name.
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				// The parameters are captured by the lambda and read when the UI thread runs it,
				// which is still inside this call because Invoke is synchronous.
				form.Invoke(new Action(() =>
				{
					// set report document table locations and user credentials
					form.SetReportDocumentTableLocationsAndUserCredentials(
						strServerName,
						strTableNamePrefix,
						strNewTableNamePrefix,
						strUserID,
						strPassword,
						bIncludeSubReports);
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, strServerName, strTableNamePrefix, strNewTableNamePrefix, strUserID, strPassword, bIncludeSubReports);
			}
		}

        #endregion   
        #region ReleaseReport

        /// <summary>
        /// Releases the report object and its associated resources by disposing of the report’s document object.
        /// You can use it to release the memory held by the report object that isn’t disposed and released automatically by the report controller
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        public void ReleaseReport(string strReportUserControlGUID)
		{
			// After this the form's report document is disposed; calls that need a loaded report
			// will fail until one is loaded again.
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				// Disposal is done on the UI thread so the viewer is not drawing from the document
				// while it is freed.
				form.Invoke(new Action(() =>
				{
					// release report
					form.ReleaseReport();
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);
			}
		}

        #endregion     
        #region ShowFirstPage

        /// <summary>
        /// Navigates to the first page of the report.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        public void ShowFirstPage(string strReportUserControlGUID)
		{
			// Navigation calls do nothing to clamp the page; any limit comes from the form.
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// show first page
					form.ShowFirstPage();
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);
			}
		}

        #endregion   
        #region ShowLastPage

        /// <summary>
        /// Navigates to the last page of the report.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        public void ShowLastPage(string strReportUserControlGUID)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// show last page
					form.ShowLastPage();
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);
			}
		}

        #endregion   
        #region ShowPreviousPage

        /// <summary>
        /// Navigates to the previous page of the report.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        public void ShowPreviousPage(string strReportUserControlGUID)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// show previous page
					form.ShowPreviousPage();
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);
			}
		}

        #endregion   
        #region ShowNextPage

        /// <summary>
        /// Navigates to the next page of the report.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        public void ShowNextPage(string strReportUserControlGUID)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// show next page
					form.ShowNextPage();
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);
			}
		}

        #endregion    
        #region Zoom

        /// <summary>
        /// Zoom the report to the specified level. These values represent percentages.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <param name="nLevel"></param>
        public void Zoom(string strReportUserControlGUID, int nLevel)
		{
			// nLevel is a percentage, for example 100 for actual size or 50 for half size, and is
			// passed to the form unchecked.
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// zoom
					form.Zoom(nLevel);
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, nLevel);
			}
		}

		#endregion      
		#region SetReport

		/// <summary>
		/// Set report
		/// </summary>
		/// <param name="strReportUserControlGUID"></param>
		/// <param name="strReportGUID"></param>
		public void SetReport(
			string strReportUserControlGUID,
			string strReportGUID)
		{
			// The report is resolved from its own service by GUID before the form is looked up, so
			// an unknown report GUID faults without touching the form.
			try
			{
				// get report
				Sage.MINOVIO.Core.Reporting.IReport report = ReportService.GetObject(strReportGUID);

				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				// The form keeps a direct reference to the report object, not its GUID.
				form.Invoke(new Action(() =>
				{
					// set report
					form.Report = report;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, strReportGUID);
			}
		}

        #endregion   
        #region GetReport

        /// <summary>
        /// Get report
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns>GUID to report</returns>
        public string GetReport(string strReportUserControlGUID)
		{
			// No Invoke here: the report is read through the IReportUserControl interface, without
			// the cast to the host form.
			try
			{
				// get report
				Sage.MINOVIO.Core.Reporting.IReport report = ReportUserControlService.GetObject(strReportUserControlGUID).Report;

				// report reference
				return (report == null ? null : ReportService.GetReference(null, report));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return null
				return null;
			}
		}

		#endregion     
		#region SetShowCloseButton

		/// <summary>
		/// Determines whether the close toolbar is displayed.
		/// </summary>
		/// <param name="strReportUserControlGUID"></param>
		/// <param name="bShow"></param>
		public void SetShowCloseButton(
			string strReportUserControlGUID,
			bool bShow)
		{
			// All Set* toggles below follow this pattern: they cast to the host form and write on
			// the UI thread through Invoke, while the matching Get* reads through the interface on
			// the calling thread.
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set show close button
					form.ShowCloseButton = bShow;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bShow);
			}
		}

        #endregion   
        #region GetShowCloseButton

        /// <summary>
        /// Determines whether the close toolbar is displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetShowCloseButton(string strReportUserControlGUID)
		{
			// Fault path: the false return is only used if ThrowFaultException returns without
			// throwing, and it cannot be told apart from a real false.
			try
			{
				// get show close button
				return ReportUserControlService.GetObject(strReportUserControlGUID).ShowCloseButton;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

        #endregion   
        #region SetShowRefreshButton

        /// <summary>
        /// Determines whether the refresh toolbar button is displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <param name="bShow"></param>
        public void SetShowRefreshButton(
			string strReportUserControlGUID,
			bool bShow)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set show refresh button
					form.ShowRefreshButton = bShow;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bShow);
			}
		}

        #endregion   
        #region GetShowRefreshButton

        /// <summary>
        /// Determines whether the refresh toolbar button is displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetShowRefreshButton(string strReportUserControlGUID)
		{
			try
			{
				// get show refresh button
				return ReportUserControlService.GetObject(strReportUserControlGUID).ShowRefreshButton;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

		#endregion          
		#region SetEnableDrillDown

		/// <summary>
		/// Determines whether drill down is enabled.
		/// </summary>
		/// <param name="strReportUserControlGUID"></param>
		/// <param name="bEnable"></param>
		public void SetEnableDrillDown(
			string strReportUserControlGUID,
			bool bEnable)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set enable drill down
					form.EnableDrillDown = bEnable;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bEnable);
			}
		}

        #endregion   
        #region GetEnableDrillDown

        /// <summary>
        /// Determines whether drill down is enabled.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetEnableDrillDown(string strReportUserControlGUID)
		{
			try
			{
				// get enable drill down
				return ReportUserControlService.GetObject(strReportUserControlGUID).EnableDrillDown;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

        #endregion  
        #region SetDisplayBackgroundEdge

        /// <summary>
        /// Determines whether the edge of the report canvas is displayed.
        /// If you set this to true, the report canvas will a show light-gray edge.
        /// You rarely will want to use his, but you will want to set this property to false if your your report contains
        /// margins that are smaller than the visual dimensions that define which part of your report the end user can see.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <param name="bDisplay"></param>
        public void SetDisplayBackgroundEdge(
			string strReportUserControlGUID,
			bool bDisplay)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set display background edge
					form.DisplayBackgroundEdge = bDisplay;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bDisplay);
			}
		}

        #endregion   
        #region GetDisplayBackgroundEdge

        /// <summary>
        /// Determines whether the edge of the report canvas is displayed.
        /// If you set this to true, the report canvas will a show light-gray edge.
        /// You rarely will want to use his, but you will want to set this property to false if your your report contains
        /// margins that are smaller than the visual dimensions that define which part of your report the end user can see.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetDisplayBackgroundEdge(string strReportUserControlGUID)
		{
			try
			{
				// get display edge
				return ReportUserControlService.GetObject(strReportUserControlGUID).DisplayBackgroundEdge;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

        #endregion  
        #region SetShowExportButton

        /// <summary>
        /// This determines whether the export/save button displays in the toolbar
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <param name="bShow"></param>
        public void SetShowExportButton(
			string strReportUserControlGUID,
			bool bShow)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set show export button
					form.ShowExportButton = bShow;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bShow);
			}
		}

        #endregion   
        #region GetShowExportButton

        /// <summary>
        /// This determines whether the export/save button displays in the toolbar
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetShowExportButton(string strReportUserControlGUID)
		{
			try
			{
				// get show export button
				return ReportUserControlService.GetObject(strReportUserControlGUID).ShowExportButton;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

        #endregion  
        #region GetCurrentPageNumber

        /// <summary>
        /// Get the current page number of the report document (also known as, 
        /// the last requested page of the report).
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public int GetCurrentPageNumber(string strReportUserControlGUID)
		{
			// Zero is returned only on the fault path; a loaded report reports its own page
			// numbering.
			try
			{
				// get current page number
				return ReportUserControlService.GetObject(strReportUserControlGUID).CurrentPageNumber;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return zero
				return 0;
			}
		}

        #endregion    
        #region GetLastPageNumber

        /// <summary>
        /// Get the last page number of the report document. Think of this as the total
        /// number of pages in the report.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public int GetLastPageNumber(string strReportUserControlGUID)
		{
			// This doubles as the page count, for example 12 for a twelve-page report.
			try
			{
				// get last page number
				return ReportUserControlService.GetObject(strReportUserControlGUID).LastPageNumber;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return zero
				return 0;
			}
		}

		#endregion          
		#region SetDisplayToolbar

		/// <summary>
		/// Determines whether the toolbar displays.
		/// </summary>
		/// <param name="strReportUserControlGUID"></param>
		/// <param name="bDisplay"></param>
		public void SetDisplayToolbar(
			string strReportUserControlGUID,
			bool bDisplay)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set display toolbar
					form.DisplayToolbar = bDisplay;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bDisplay);
			}
		}

        #endregion   
        #region GetDisplayToolbar

        /// <summary>
        /// Determines whether the toolbar displays.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetDisplayToolbar(string strReportUserControlGUID)
		{
			try
			{
				// get display toolbar
				return ReportUserControlService.GetObject(strReportUserControlGUID).DisplayToolbar;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

        #endregion       
        #region SetToolPanelView

        /// <summary>
        /// Sets the tool panel view.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <param name="eType"></param>
        public void SetToolPanelView(
			string strReportUserControlGUID,
			Sage.MINOVIO.Core.Reporting.ToolPanelViewType eType)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set tool panel view
					form.ToolPanelView = eType;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, eType);
			}
		}

        #endregion   
        #region GetToolPanelView

        /// <summary>
        /// Gets the tool panel view.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns>tool panel view</returns>
        public Sage.MINOVIO.Core.Reporting.ToolPanelViewType GetToolPanelView(string strReportUserControlGUID)
		{
			// GroupTree is the fallback value used only on the fault path.
			try
			{
				// get tool panel view
				return ReportUserControlService.GetObject(strReportUserControlGUID).ToolPanelView;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return group tree
				return Sage.MINOVIO.Core.Reporting.ToolPanelViewType.GroupTree;
			}
		}

        #endregion 
        #region SetEnableRefresh

        /// <summary>
        /// Determines whether the end user can refresh the report by clicking the refresh toolbar button.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <param name="bEnable"></param>
        public void SetEnableRefresh(
			string strReportUserControlGUID,
			bool bEnable)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set enable refresh
					form.EnableRefresh = bEnable;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bEnable);
			}
		}

        #endregion   
        #region GetEnableRefresh

        /// <summary>
        /// Determines whether the end user can refresh the report by clicking the refresh toolbar button.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetEnableRefresh(string strReportUserControlGUID)
		{
			try
			{
				// get enable refresh
				return ReportUserControlService.GetObject(strReportUserControlGUID).EnableRefresh;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

        #endregion    
        #region SetEnableToolTips

        /// <summary>
        /// Determines whether you’ll receive ToolTipText events when the end user hovers the mouse pointer over the toolbar buttons.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <param name="bEnable"></param>
        public void SetEnableToolTips(
			string strReportUserControlGUID,
			bool bEnable)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set enable tool tips
					form.EnableToolTips = bEnable;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bEnable);
			}
		}

        #endregion      
        #region GetEnableToolTips

        /// <summary>
        /// Determines whether you’ll receive ToolTipText events when the end user hovers the mouse pointer over the toolbar buttons.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetEnableToolTips(string strReportUserControlGUID)
		{
			try
			{
				// get enable tool tips
				return ReportUserControlService.GetObject(strReportUserControlGUID).EnableToolTips;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

        #endregion      
        #region SetReuseParameterValuesOnRefresh

        /// <summary>
        /// Determines whether parameter values are reused on refresh.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <param name="bReuse"></param>
        public void SetReuseParameterValuesOnRefresh(
			string strReportUserControlGUID,
			bool bReuse)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set reuse parameter values on refresh
					form.ReuseParameterValuesOnRefresh = bReuse;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bReuse);
			}
		}

        #endregion   
        #region GetReuseParameterValuesOnRefresh

        /// <summary>
		/// Determines whether parameter values are reused on refresh.
		/// </summary>
		/// <param name="strReportUserControlGUID"></param>
		/// <returns></returns>
		public bool GetReuseParameterValuesOnRefresh(string strReportUserControlGUID)
		{
			try
			{
				// get reuse parameter values on refresh
				return ReportUserControlService.GetObject(strReportUserControlGUID).ReuseParameterValuesOnRefresh;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

		#endregion    
		#region SetShowCopyButton

		/// <summary>
		/// Determines whether the copy toolbar is displayed.
		/// </summary>
		/// <param name="strReportUserControlGUID"></param>
		/// <param name="bShow"></param>
		public void SetShowCopyButton(
			string strReportUserControlGUID,
			bool bShow)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set show copy button
					form.ShowCopyButton = bShow;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bShow);
			}
		}

        #endregion   
        #region GetShowCopyButton

        /// <summary>
        /// Determines whether the copy toolbar is displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetShowCopyButton(string strReportUserControlGUID)
		{
			try
			{
				// get show copy button
				return ReportUserControlService.GetObject(strReportUserControlGUID).ShowCopyButton;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

        #endregion    
        #region SetShowGotoPageButton

        /// <summary>
        /// Determines whether the next goto page toolbar is displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <param name="bShow"></param>
        public void SetShowGotoPageButton(
			string strReportUserControlGUID,
			bool bShow)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set show goto page button
					form.ShowGotoPageButton = bShow;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bShow);
			}
		}

        #endregion   
        #region GetShowGotoPageButton

        /// <summary>
        /// Determines whether the next goto page toolbar is displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetShowGotoPageButton(string strReportUserControlGUID)
		{
			try
			{
				// get show goto page button
				return ReportUserControlService.GetObject(strReportUserControlGUID).ShowGotoPageButton;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

        #endregion       
        #region SetShowPageNavigateButtons

        /// <summary>
        /// Determines whether the page navigation toolbar buttons are displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <param name="bShow"></param>
        public void SetShowPageNavigateButtons(
			string strReportUserControlGUID,
			bool bShow)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set show page navigate buttons
					form.ShowPageNavigateButtons = bShow;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bShow);
			}
		}

        #endregion    
        #region GetShowPageNavigateButtons

        /// <summary>
        /// Determines whether the page navigation toolbar buttons are displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetShowPageNavigateButtons(string strReportUserControlGUID)
		{
			try
			{
				// get show page navigate buttons
				return ReportUserControlService.GetObject(strReportUserControlGUID).ShowPageNavigateButtons;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

        #endregion      
        #region SetShowParameterPanelButton

        /// <summary>
        /// Determines whether the parameter panel toolbar button is displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <param name="bShow"></param>
        public void SetShowParameterPanelButton(
			string strReportUserControlGUID,
			bool bShow)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set show parameter panel button
					form.ShowParameterPanelButton = bShow;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bShow);
			}
		}

        #endregion   
        #region GetShowParameterPanelButton

        /// <summary>
        /// Determines whether the parameter panel toolbar button is displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetShowParameterPanelButton(string strReportUserControlGUID)
		{
			try
			{
				// get show parameter panel button
				return ReportUserControlService.GetObject(strReportUserControlGUID).ShowParameterPanelButton;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

        #endregion    
        #region SetShowPrintButton

        /// <summary>
        /// Determines whether the print toolbar buttons is displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <param name="bShow"></param>
        public void SetShowPrintButton(
			string strReportUserControlGUID,
			bool bShow)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set show print button
					form.ShowPrintButton = bShow;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bShow);
			}
		}

        #endregion   
        #region GetShowPrintButton

        /// <summary>
        /// Determines whether the print toolbar buttons is displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetShowPrintButton(string strReportUserControlGUID)
		{
			try
			{
				// get show print button
				return ReportUserControlService.GetObject(strReportUserControlGUID).ShowPrintButton;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

        #endregion   
        #region SetShowTextSearchButton

        /// <summary>
        /// Determines whether the text search toolbar button is displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <param name="bShow"></param>
        public void SetShowTextSearchButton(
			string strReportUserControlGUID,
			bool bShow)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set show text search button
					form.ShowTextSearchButton = bShow;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bShow);
			}
		}

        #endregion   
        #region GetShowTextSearchButton

        /// <summary>
        /// Determines whether the text search toolbar button is displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetShowTextSearchButton(string strReportUserControlGUID)
		{
			try
			{
				// get show text search button
				return ReportUserControlService.GetObject(strReportUserControlGUID).ShowTextSearchButton;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

		#endregion           
		#region SetShowZoomButton

		/// <summary>
		/// Determines whether the zoom toolbar button is displayed.
		/// </summary>
		/// <param name="strReportUserControlGUID"></param>
		/// <param name="bShow"></param>
		public void SetShowZoomButton(
			string strReportUserControlGUID,
			bool bShow)
		{
			try
			{
				// get report user control host form
				ReportUserControlHostForm form = (ReportUserControlHostForm)ReportUserControlService.GetObject(strReportUserControlGUID);
				form.Invoke(new Action(() =>
				{
					// set show zoom button
					form.ShowZoomButton = bShow;
				}));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID, bShow);
			}
		}

        #endregion   
        #region GetShowZoomButton

        /// <summary>
        /// Determines whether the zoom toolbar button is displayed.
        /// </summary>
        /// <param name="strReportUserControlGUID"></param>
        /// <returns></returns>
        public bool GetShowZoomButton(string strReportUserControlGUID)
		{
			try
			{
				// get show zoom button
				return ReportUserControlService.GetObject(strReportUserControlGUID).ShowZoomButton;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strReportUserControlGUID);

				// return false
				return false;
			}
		}

        #endregion    
    }
}
