/*
 * Static accessors that read and write the report menu columns of a DataRow by column name.
 * Missing values come back as UNDEFINED or null, and strings are trimmed on the way out.
 * ReportDatabaseHelper and SQLReportInfoProvider use these accessors instead of indexing columns
 * directly.
 */
using System;

namespace Sage.Business.Reporting
{
    public class ReportMenuDB
    {
        #region cosntants
        public const int NEW_REPORT = -2;
        /// <summary>
        /// Returned by GetGroupOrder for a null or DBNull GroupOrder, and by GetReportMenuId for a
        /// null ReportMenuId.
        /// </summary>
        public const int UNDEFINED = -1;
        #endregion
        #region helper methods

        public static int GetGroupOrder(System.Data.DataRow row)
        {
            object orderObject = row["GroupOrder"];
            if (orderObject == null || orderObject is System.DBNull)
            {
                return UNDEFINED;
            }
            // Any non-null value must be a boxed int; another numeric type would make this cast
            // throw InvalidCastException.
            return (int)orderObject;
        }

        /// <summary>
        /// The string getters below share one pattern: null or DBNull gives null, and anything else
        /// is converted with ToString and trimmed, so "  Sales " reads back as "Sales".
        /// </summary>
        public static String GetActivityId(System.Data.DataRow row)
        {
            object idObject = row["ActivityId"];
            if (idObject == null || idObject is System.DBNull)
            {
                return null;
            }
            return idObject.ToString().Trim();
        }

        public static long GetReportMenuId(System.Data.DataRow row)
        {
            object idObject = row["ReportMenuId"];
            // Only null is mapped to UNDEFINED here, and the stored value must be a boxed long for
            // the cast to succeed.
            if (idObject == null)
            {
                return UNDEFINED;
            }
            return (long) idObject;
        }

        public static String GetApplication(System.Data.DataRow row)
        {
            object orderObject = row["Application"];
            if (orderObject == null || orderObject is System.DBNull)
            {
                return null;
            }
            return orderObject.ToString().Trim();
        }

        public static String GetName(System.Data.DataRow row)
        {
            object idObject = row["Name"];
            if (idObject == null || idObject is System.DBNull)
            {
                return null;
            }
            return idObject.ToString().Trim();
        }

        public static String GetGroupPath(System.Data.DataRow row)
        {
            object idObject = row["GroupPath"];
            if (idObject == null || idObject is System.DBNull)
            {
                return null;
            }
            return idObject.ToString().Trim();
        }

        public static String GetFilePath(System.Data.DataRow row)
        {
            object idObject = row["FilePath"];
            if (idObject == null || idObject is System.DBNull)
            {
                return null;
            }

            return idObject.ToString().Trim();
        }

        /// <summary>
        /// Setters store values as given, with no trimming or null mapping; trimming happens only
        /// when reading through the getters.
        /// </summary>
        public static void SetFilePath(System.Data.DataRow row, String value)
        {
            row["FilePath"] = value;
        }

        public static void SetGroupPath(System.Data.DataRow row, String value)
        {
            row["GroupPath"] = value;
        }

        public static void SetName(System.Data.DataRow row, String value)
        {
            row["Name"] = value;
        }

        public static void SetApplication(System.Data.DataRow row, String value)
        {
            row["Application"] = value;
        }
        public static void SetActivityId(System.Data.DataRow row, String value)
        {
            row["ActivityId"] = value;
        }

        public static void SetReportMenuId(System.Data.DataRow row, long value)
        {
            row["ReportMenuId"] = value;
        }

        /// <summary>
        /// Stores an int, which matches the (int) cast GetGroupOrder uses when reading.
        /// </summary>
        public static void SetGroupOrder(System.Data.DataRow row, int value)
        {
            row["GroupOrder"] = value;
        }

        #endregion
    }
}
