/*
 * Answers two cloud connector requests, and each first opens the caller's connection to the
 * company data folder. ReportList gathers every design from the installed applications' menus into
 * one list element and hashes its text. It sends the text back only when that hash differs from
 * the one the caller sent. RequestReport finds a design by application abbreviation and title,
 * accepts only Crystal designs, configures the report with the same credentials, applies the given
 * parameter values and exports a PDF to the named file. Caught exceptions become responses with a
 * five-minute span, while lookup failures made through Failed carry a zero span.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;

using Sage.Business.Reporting;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.MINOVIO.CloudIntegration.Common;

namespace Sage.MINOVIO.ReportAccessor
{
    using DataConnectionProvider = Sage.MINOVIO.DataConnectionProvider.DataConnectionProvider;

    /// <summary>
    /// The reports of the installed applications' report menus for the cloud connector, and a requested
    /// Crystal report exported as PDF to the file the connector names.
    /// </summary>
    public class ReportRequester
    {
        public ReportListResponse ReportList(string userName, SecureString password, string connectionInformation, string hashValue)
        {
            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();
            ReportListElement reportList = new ReportListElement();
            try
            {
                // Connect only checks the credentials and folder; its provider is disposed before
                // the menus are read, and any failure throws into the catch below.
                Connect(userName, password, connectionInformation);
                foreach (IAppDesignInfoCollection app in new MnuDesignProvider().InstalledDesigns(true))
                {
                    foreach (IDesignInfo design in app.DesignInfoCollection)
                    {
                        // Each design becomes one item with empty data file and parameter lists;
                        // the menu path keeps title, submenu, application display name and
                        // abbreviation.
                        reportList.AddReportListItemElement(new ReportListItemElement(ReportListItemElement.ReportTypeIntToEnum(design.ReportType),
                            design.Title, design.ReportPath, new MenuPathElement(design.Title, design.SubMenu, app.DisplayName, app.AppAbbrev),
                            new List<DataFileElement>(), new List<ReportParameterElement>()));
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, from the connection or the menus, ends here with the errors and a
                // five-minute span.
                CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                return new ReportListResponse(errors, TimeSpan.FromMinutes(5), warnings);
            }

            string list = reportList.ToString();
            string hash = HashCode.GenerateHashCode(new object[] { list }).ToString();
            // Example: the caller sends back the hash it got last time and no design has changed,
            // so unchanged is true and the list text goes back as null. When the hash differs, the
            // full list text is sent with the new hash.
            bool unchanged = hash == hashValue;
            return new ReportListResponse(warnings, hash, unchanged, unchanged ? null : list);
        }

        public RequestReportResponse RequestReport(string userName, SecureString password, string connectionInformation, string reportUniqueIdentifier, string reportResponseFilepath, ReportParamValue[] parameterValues, SystemFilterParamValue[] filterValues)
        {
            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();
            try
            {
                Connect(userName, password, connectionInformation);

                string applicationAbbr, reportName;
                // The identifier splits into an application abbreviation and a report name, and
                // the name is then matched against design titles.
                ReportUtility.ParseReportIdentifier(reportUniqueIdentifier, out applicationAbbr, out reportName);
                IDesignInfoCollection designs = new MnuDesignProvider().DesignsFromAppAbbreviation(applicationAbbr);
                IDesignInfo design = null;
                // Stops at the first title that matches, ignoring case under the current culture;
                // a null collection skips the loop and ends in the not-found failure.
                for (int i = 0; designs != null && i < designs.Count && design == null; i++)
                {
                    if (designs.DesignInfo(i).Title.Equals(reportName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        design = designs.DesignInfo(i);
                    }
                }
                if (design == null)
                {
                    return Failed(StringResource.ReportNotFoundInMNU, warnings);
                }
                if (ReportListItemElement.ReportTypeIntToEnum(design.ReportType) != ReportTypeEnum.Crystal)
                {
                    return Failed(StringResource.UnsupportedReportTypeError, warnings);
                }

                using (Report report = new Report())
                {
                    if (!report.Load(design.ReportPath))
                    {
                        return Failed(StringResource.InvalidCrystalDesignError, warnings);
                    }
                    // NetworkCredential's Password property turns the SecureString into plain text
                    // for Configure.
                    report.Configure(connectionInformation, userName, new NetworkCredential("", password).Password);
                    // A null parameter array counts as empty, so no parameter values are set.
                    foreach (ReportParamValue parameter in parameterValues ?? new ReportParamValue[0])
                    {
                        report.Parameters.SetParameterValue(parameter.Name, parameter.Value);
                    }
                    report.Export(ReportPrintOptions.ExportFormat.SAGE_EXPORT_PDF, reportResponseFilepath);
                }
                // Export can return without throwing yet leave no file; this check, made after the
                // report is disposed, turns that case into an error.
                if (!File.Exists(reportResponseFilepath))
                {
                    return Failed(StringResource.NoErrorNoOutputError, warnings);
                }
            }
            catch (Exception e)
            {
                CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                return new RequestReportResponse(errors, TimeSpan.FromMinutes(5), warnings);
            }
            // Success carries only the warnings; the PDF stays at reportResponseFilepath for the
            // caller.
            return new RequestReportResponse(warnings);
        }

        /// <summary>Opens the user's connection to the company data folder; bad credentials or folder throw.</summary>
        private static void Connect(string userName, SecureString password, string dataFolder)
        {
            // The provider is disposed as soon as the connection is established, so Connect keeps
            // no reference for later calls.
            using (DataConnectionProvider provider = new DataConnectionProvider(userName, password, dataFolder))
            {
                provider.EstablishConnection();
            }
        }

        private static RequestReportResponse Failed(string message, List<string> warnings)
        {
            // The message alone fills the error list, and TimeSpan.Zero sets it apart from the
            // caught-exception path.
            return new RequestReportResponse(new[] { new ErrorInformation(message) }, TimeSpan.Zero, warnings);
        }
    }
}
