/*
 * Computes an aggregate over the first table of a DataSet and replaces that DataSet's tables with
 * a single one-column, one-row table holding the result. Each public method reads Tables[0] and
 * checks that the table and the named column exist. AVG and SUM also require a numeric column.
 * Every path, including these fallbacks, ends in UpdateDataSetWithValue, so the DataSet is always
 * left with exactly one result table. The methods must run after the selected rows are in
 * Tables[0], as the stored procedures do by calling COUNT after adding the scan table. Calling a
 * second aggregate on the same DataSet would work on the first one's result rather than on the
 * original rows.
 */
namespace Sage.LiveCode.CodeSpace
{
    using System;
    using System.Collections;
    using System.Data;

    /// <summary>
    /// This class will perform the work of applying aggregate functions to the 
    /// results of the select operation as it runs.
    /// </summary>
    internal class Aggregates
    {
        public static void AVG(DataSet dataSet, string fieldName)
        {
            // With no table to read, the result is a Double 0 rather than an exception, so callers
            // always get an AVG_RESULTS table.
            if (dataSet.Tables.Count == 0)
            {
                UpdateDataSetWithValue(dataSet, "AVG_RESULTS", typeof(Double), 0);
                return;
            }

            DataTable dataTable = dataSet.Tables[0];

            // need to check to see if its really valid to perform the average on this field.
            DataColumn dataColumn = dataTable.Columns[fieldName];

            if (dataColumn == null)
            {
                UpdateDataSetWithValue(dataSet, "AVG_RESULTS", typeof(Double), 0);
                return;
            }
            
            // A column of a type outside IsNumberType's list, such as a string column, yields 0
            // instead of an average.
            if (IsNumberType(dataColumn.DataType) == false)
            {
                UpdateDataSetWithValue(dataSet, "AVG_RESULTS", typeof(Double), 0);
                return;
            }
            
            double result = 0;
            int count = 0;
            if (dataTable.Rows.Count > 0)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    object value = dataRow[fieldName];
                    if (value == DBNull.Value)
                    {
                        continue;
                    }
                    double test = ToDouble(value);
                    result += test;
                    count++;
                }

                // For example, the values 2, null, 4 and 9 give 15 / 3 = 5: a null value is left
                // out of the sum and the count. The count check avoids dividing by zero.
                if (count > 0)
                {
                    result = result / count;
                }
            }

            UpdateDataSetWithValue(dataSet, "AVG_RESULTS", typeof(Double), result);
        }

        public static void SUM(DataSet dataSet, string fieldName)
        {
            if (dataSet.Tables.Count == 0)
            {
                UpdateDataSetWithValue(dataSet, "SUM_RESULTS", typeof(Double), 0);
                return;
            }

            DataTable dataTable = dataSet.Tables[0];

            // need to check to see if its really valid to perform the sum on this field.
            DataColumn dataColumn = dataTable.Columns[fieldName];

            if (dataColumn == null)
            {
                UpdateDataSetWithValue(dataSet, "SUM_RESULTS", typeof(Double), 0);
                return;
            }

            if (IsNumberType(dataColumn.DataType) == false)
            {
                UpdateDataSetWithValue(dataSet, "SUM_RESULTS", typeof(Double), 0);
                return;
            }

            double result = 0;

            // DBNull values are skipped, and an empty table leaves the sum at 0; for example, 2,
            // null and 5 give 7.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                object value = dataRow[fieldName];
                if (value == DBNull.Value)
                {
                    continue;
                }
                double test = ToDouble(value);
                result += test;
            }

            UpdateDataSetWithValue(dataSet, "SUM_RESULTS", typeof(Double), result);
        }

        private static double ToDouble(object value)
        {
            // A char is cast directly to its code value ('A' gives 65), because Convert.ChangeType
            // does not convert a Char to a Double. Any other type goes through Convert.ChangeType
            // and can throw if the value is not convertible.
            return (value is char) ? (double)(char)value : (double)Convert.ChangeType(value, typeof(System.Double));
        }

        public static void COUNT(DataSet dataSet)
        {
            if (dataSet.Tables.Count == 0)
            {
                UpdateDataSetWithValue(dataSet, "COUNT_RESULTS", typeof(System.Int32), 0);
                return;
            }

            DataTable dataTable = dataSet.Tables[0];

            // Every row is counted, including rows whose fields are all null; the column type is
            // Int32.
            int count = dataTable.Rows.Count;

            UpdateDataSetWithValue(dataSet, "COUNT_RESULTS", typeof(System.Int32), count);
        }

        public static void MIN(DataSet dataSet, String selectField)
        {
            if (dataSet.Tables.Count == 0)
            {
                UpdateDataSetWithValue(dataSet, "MIN_RESULTS", typeof(Int32), 0);
                return;
            }

            DataTable dataTable = dataSet.Tables[0];

            DataColumn dataColumn = dataTable.Columns[selectField];

            if (dataColumn == null)
            {
                UpdateDataSetWithValue(dataSet, "MIN_RESULTS", typeof(Int32), 0);
                return;
            }

            // All values are collected, nulls included, and ArrayList.Sort orders them with the
            // default comparer. After the sort, the first element is the minimum, for example 1
            // from 3, 9, 1.
            ArrayList result = new ArrayList();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                result.Add(dataRow[selectField]);
            }

            result.Sort();

            if (result.Count > 0)
            {
                object o = result[0];

                // The result column takes the source column's type, while the empty-table fallback
                // below uses an Int32 0.
                UpdateDataSetWithValue(dataSet, "MIN_RESULTS", dataColumn.DataType, o);
            }
            else
            {
                UpdateDataSetWithValue(dataSet, "MIN_RESULTS", typeof(Int32), 0);
            }
        }

        public static void MAX(DataSet dataSet, String selectField)
        {
            if (dataSet.Tables.Count == 0)
            {
                UpdateDataSetWithValue(dataSet, "MAX_RESULTS", typeof(Int32), 0);
                return;
            }

            DataTable dataTable = dataSet.Tables[0];

            DataColumn dataColumn = dataTable.Columns[selectField];

            if (dataColumn == null)
            {
                UpdateDataSetWithValue(dataSet, "MAX_RESULTS", typeof(Int32), 0);
                return;
            }

            ArrayList result = new ArrayList();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                result.Add(dataRow[selectField]);
            }

            result.Sort();

            if (result.Count > 0)
            {
                // After the ascending sort, the last element is the maximum; for example, 3, 9, 1
                // sorts to 1, 3, 9, giving 9.
                object o = result[result.Count - 1];

                UpdateDataSetWithValue(dataSet, "MAX_RESULTS", dataColumn.DataType, o);
            }
            else
            {
                UpdateDataSetWithValue(dataSet, "MAX_RESULTS", typeof(Int32), 0);
            }
        }

        private static void UpdateDataSetWithValue(DataSet dataSet, string columnName, Type type, object aggregateValue)
        {
            // Clearing removes every table, the source rows included, so after this call the
            // aggregate is the only data the DataSet holds.
            dataSet.Tables.Clear();

            DataTable newDataTable = new DataTable();
            newDataTable.Columns.Add(columnName, type);
            newDataTable.Rows.Add(new object[] { aggregateValue });

            dataSet.Tables.Add(newDataTable);
        }

        private static bool IsNumberType(System.Type t)
        {
            bool result = false;

            // Only an exact match with one of these ten types counts as numeric; for example, a
            // Decimal or SByte column is treated as non-numeric, so AVG and SUM report 0 for it.
            if (t == typeof(System.Double)		// Double
                || t == typeof(System.UInt32)	// UInteger
                || t == typeof(System.Int32)	// Integer
                || t == typeof(System.UInt16)	// UShort
                || t == typeof(System.UInt64)	// ULong
                || t == typeof(System.Int16)	// Short
                || t == typeof(System.Int64)	// Long
                || t == typeof(System.Single)	// Float
                || t == typeof(System.Byte)		// Byte
                || t == typeof(System.Char))	// Char
            {

                result = true;
            }
            return result;
        }
    }
}
