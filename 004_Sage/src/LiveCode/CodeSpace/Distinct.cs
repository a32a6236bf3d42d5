namespace Sage.LiveCode.CodeSpace
{
    using System;
    using System.Collections;
    using System.Data;

    /// <summary>
    /// This class will perform the work of trimming out duplicate rows from the 
    /// resultset.  This occurs after the sort is applied in the trigger dll.
    /// </summary>
    internal class Distinct
    {
        /// <summary>
        /// Iterate through each row, build up a string containing all of the column values in the row.
        /// If the string does not already exist in the hashtable, add it.
        /// If the string does already exist, do not add the row.
        /// Once iteration is finished, the hashtable will contain a single entry for each unique row.  Create a datatable based on the contents of the hashtable.
        /// </summary>
        public static DataSet ApplyDistinct(DataSet dataSet)
        {
            DataSet newDataSet = dataSet;

            // Only a data set with exactly one table is deduplicated. Any other data set comes
            // back unchanged.
            if (dataSet.Tables.Count != 1)
            {
                return dataSet;
            }

            try
            {
                DataTable dataTable = dataSet.Tables[0];	// Get the first datatable in the dataset

                // Key:String  Value:DataRow
                Hashtable hashTable = new Hashtable();
                // Unique rows in their original order.
                ArrayList uniqueRows = new ArrayList();

                foreach (DataRow row in dataTable.Rows)
                {
                    Object[] rowDataArray = row.ItemArray;
                    // The key joins every column value of the row into one string.
                    String key = "";

                    // The \x1 separator keeps values apart in the key. For example, "a"+"bc" and
                    // "ab"+"c" give different keys.
                    foreach (Object object1 in rowDataArray)
                        key += String.Format("{0}\x1", object1.ToString());		// concatenate all of the column values to generate a unique key

                    // Only the first row seen for each key is kept.
                    if (hashTable.Contains(key) == false)
                    {
                        hashTable.Add(key, row);							// add the unique row
                        uniqueRows.Add(row);
                    }
                }

                DataTable newDataTable = new DataTable(dataTable.TableName);	// return datatable
                // Clone copies the schema without the rows, so the new table keeps the original
                // column types.
                newDataTable = dataTable.Clone();

                // iterate through the unique rows in order, add each unique row to the new datable.
                foreach (DataRow row in uniqueRows)
                    newDataTable.Rows.Add(row.ItemArray);

                DataSet newDataSet1 = new DataSet();
                newDataSet1.Tables.Add(newDataTable);

                // The input data set is never changed. The caller gets a new data set only when
                // every step succeeds.
                newDataSet = newDataSet1;
            }
            catch
            {
                // just return the original dataset
            }

            return newDataSet;                        // return the dataset
        }

    }
}
