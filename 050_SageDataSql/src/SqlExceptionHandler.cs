/*
 * Decides which SqlClient exceptions the report-error handler claims and what message goes with
 * them. A SqlException is claimed when any of its errors has number 233, 4060, 10061 or 18456, and
 * it is routed to the base ReportException as a custom action. Other numbers are traced as not
 * handled. Non-SQL exceptions fall back to the base checks.
 */
using System;
using System.Data.SqlClient;
using System.Security;
using Sage.Diagnostics;

namespace Sage.Data.Sql
{
    [Serializable]
    internal class SqlExceptionHandler : ReportErrorExceptionHandler
    {
        protected override bool CanHandleException(
            Exception ex,
            ref ExceptionHandler.Action action,
            ref ExceptionHandler.CustomHandler customHandler)
        {
            bool bCanHandle = false;
            // Outputs are reset first, so a SqlException with no matching error returns false with
            // Action.None.
            action = ExceptionHandler.Action.None;
            customHandler = null;

            if (ex is SqlException)
            {
                foreach (SqlError error in (ex as SqlException).Errors)
                {
                    switch (error.Number)
                    {
                        case 233:
                        case 4060:
                        case 10061:
                        case 18456:
                            bCanHandle = true;
                            action = ExceptionHandler.Action.Custom;
                            customHandler = base.ReportException;
                            break;

                        default:
                            ErrorTrace.WriteLine(
                                this,
                                "SQL Error {0} is not handled.",
                                new object[] { error.Number.ToString() });
                            break;
                    }

                    // Stops at the first matching error, so only the errors before it are traced.
                    if (bCanHandle)
                    {
                        break;
                    }
                }
            }
            else
            {
                bCanHandle = base.CanHandleException(ex, ref action, ref customHandler);
            }

            return bCanHandle;
        }
        protected override void TranslateExceptionToErrorInfo(
            Exception e,
            ref ExceptionErrorInfo errorInfo)
        {
            // Numbers 233 and 10061 get the unavailable-database details, while 4060 and 18456 get
            // the user-account details. Every error is visited, so the last match wins, e.g. 18456
            // then 233 leaves the unavailable details. Non-SQL exceptions leave errorInfo
            // unchanged.
            if (e is SqlException)
            {
                foreach (SqlError error in (e as SqlException).Errors)
                {
                    switch (error.Number)
                    {
                        case 233:
                        case 10061:
                            errorInfo.ErrorSummary = StringResources.UnableToConnectToTheDatabase;
                            errorInfo.ErrorDetails = StringResources.TheSQLDatabaseIsUnavailableContactYourDatabaseAdministrator;
                            break;

                        case 4060:
                        case 18456:
                            errorInfo.ErrorSummary = StringResources.UnableToConnectToTheDatabase;
                            errorInfo.ErrorDetails =
                                StringResources.YouMustHaveAUserAccountToConnectToTheSQLDatabase;
                            break;

                    }
                }
            }
        }
    }
}
