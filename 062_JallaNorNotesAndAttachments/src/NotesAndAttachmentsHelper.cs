using System;
using System.Data;

using Sage.Diagnostics;

namespace JallaNor.NotesAndAttachments
{
    /// <summary>
    /// Helper class for Notes and Attachments control.
    /// </summary>
    public static class NotesAndAttachmentsHelper
    {
        /// <summary>
        /// Makes duplicates of every DataTable in dsSrc and copies them into 
        /// dsDest. Both arguments cannot be null.
        /// </summary>
        /// <param name="dsSrc">Source DataSet</param>
        /// <param name="dsDest">Destination DataSet</param>
        /// <exception cref="ArgumentNullException">Thrown if either argument
        /// is null</exception>
        public static void CopyDataSet(DataSet dsSrc, DataSet dsDest)
        {
            ArgumentValidator.ValidateNonNullReference(dsSrc, "dsSrc", "NotesAndAttachmentsHelper.CopyDataSet");
            ArgumentValidator.ValidateNonNullReference(dsDest, "dsDest", "NotesAndAttachmentsHelper.CopyDataSet");

            // Whatever dsDest held is discarded, leaving exactly dsSrc's tables. Relations between
            // those tables are not recreated.
            dsDest.Clear();
            dsDest.Tables.Clear();
            foreach (DataTable table in dsSrc.Tables)
            {
                // A DataTable can belong to only one DataSet, so each table is copied; adding the
                // source table itself would throw.
                DataTable tableCopy = table.Copy();
                dsDest.Tables.Add(tableCopy);
            }
        }
    } // class
}
