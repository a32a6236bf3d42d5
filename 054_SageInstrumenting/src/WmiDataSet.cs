/*
 * Holds WMI results as three linked tables: a WmiCollection row per namespace and class, WmiObject
 * rows that point to it through WmiCollection_Id, and WmiProperty name and value rows that point
 * to an object through WmiObject_Id. Ids are integer auto-increment keys, so a parent row must be
 * added before its children, whose Add methods copy the parent's id into the child.
 */
using System;
using System.Data;

namespace Sage.Instrumenting
{
    /// <summary>
    /// Typed DataSet of WMI objects: a WmiCollection row per class queried, a WmiObject row per
    /// instance and a WmiProperty row per property value.
    /// </summary>
    public class WmiDataSet : DataSet
    {
        /// <summary>
        /// Each table builds its own columns; the constructor adds these instances to Tables and
        /// links them, and the accessors return these same instances.
        /// </summary>
        private WmiCollectionDataTable m_wmiCollection = new WmiCollectionDataTable();
        private WmiObjectDataTable m_wmiObject = new WmiObjectDataTable();
        private WmiPropertyDataTable m_wmiProperty = new WmiPropertyDataTable();

        public WmiDataSet()
            : base("WmiDataSet")
        {
            Tables.Add(m_wmiCollection);
            Tables.Add(m_wmiObject);
            Tables.Add(m_wmiProperty);
            // Each Relations.Add also makes a foreign key, so adding a child whose parent id is
            // not in the parent table throws, and deleting a parent deletes its children by
            // default.
            Relations.Add("WmiCollection_WmiObject", m_wmiCollection.Columns["WmiCollection_Id"], m_wmiObject.Columns["WmiCollection_Id"]);
            Relations.Add("WmiObject_WmiProperty", m_wmiObject.Columns["WmiObject_Id"], m_wmiProperty.Columns["WmiObject_Id"]);
        }

        public WmiCollectionDataTable WmiCollection
        {
            get { return m_wmiCollection; }
        }

        public WmiObjectDataTable WmiObject
        {
            get { return m_wmiObject; }
        }

        public WmiPropertyDataTable WmiProperty
        {
            get { return m_wmiProperty; }
        }

        /// <summary>
        /// Ids start at 0 and step by 1 by default, ex: the first collection row gets 0 and the
        /// second gets 1; Unique rejects a duplicate id set by hand.
        /// </summary>
        private static DataColumn AddKeyColumn(DataTable table, string name)
        {
            DataColumn column = table.Columns.Add(name, typeof(int));
            column.AutoIncrement = true;
            column.Unique = true;
            return column;
        }

        public class WmiCollectionDataTable : DataTable
        {
            public WmiCollectionDataTable()
                : base("WmiCollection")
            {
                Columns.Add("Namespace", typeof(string));
                Columns.Add("ClassName", typeof(string));
                AddKeyColumn(this, "WmiCollection_Id");
            }

            public WmiCollectionRow AddWmiCollectionRow(string wmiNamespace, string className)
            {
                WmiCollectionRow row = (WmiCollectionRow)NewRow();
                row["Namespace"] = wmiNamespace;
                row["ClassName"] = className;
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// GetRowType and NewRowFromBuilder make NewRow return a WmiCollectionRow, which the
            /// cast in AddWmiCollectionRow depends on.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(WmiCollectionRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new WmiCollectionRow(builder);
            }
        }

        public class WmiObjectDataTable : DataTable
        {
            public WmiObjectDataTable()
                : base("WmiObject")
            {
                // Index is stored as given and need not be unique; WmiObject_Id alone identifies
                // an object row.
                Columns.Add("Index", typeof(int));
                AddKeyColumn(this, "WmiObject_Id");
                Columns.Add("WmiCollection_Id", typeof(int));
            }

            public WmiObjectRow AddWmiObjectRow(int index, WmiCollectionRow parentWmiCollectionRow)
            {
                WmiObjectRow row = (WmiObjectRow)NewRow();
                row["Index"] = index;
                // The parent must already be in WmiCollection, or the foreign key check in
                // Rows.Add fails; a null parent throws before that.
                row["WmiCollection_Id"] = parentWmiCollectionRow["WmiCollection_Id"];
                Rows.Add(row);
                return row;
            }

            protected override Type GetRowType()
            {
                return typeof(WmiObjectRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new WmiObjectRow(builder);
            }
        }

        public class WmiPropertyDataTable : DataTable
        {
            public WmiPropertyDataTable()
                : base("WmiProperty")
            {
                // Property rows have no key column, so one object may hold several rows of the
                // same name.
                Columns.Add("Name", typeof(string));
                Columns.Add("Value", typeof(string));
                Columns.Add("WmiObject_Id", typeof(int));
            }

            public WmiPropertyRow AddWmiPropertyRow(string name, string value, WmiObjectRow parentWmiObjectRow)
            {
                WmiPropertyRow row = (WmiPropertyRow)NewRow();
                row["Name"] = name;
                row["Value"] = value;
                // As for object rows, the parent must already be in WmiObject before this row is
                // added.
                row["WmiObject_Id"] = parentWmiObjectRow["WmiObject_Id"];
                Rows.Add(row);
                return row;
            }

            protected override Type GetRowType()
            {
                return typeof(WmiPropertyRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new WmiPropertyRow(builder);
            }
        }

        /// <summary>
        /// The row types add no members; their internal constructors leave the tables' NewRow as
        /// the way to create them outside this assembly.
        /// </summary>
        public class WmiCollectionRow : DataRow
        {
            internal WmiCollectionRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        public class WmiObjectRow : DataRow
        {
            internal WmiObjectRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        public class WmiPropertyRow : DataRow
        {
            internal WmiPropertyRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }
    }
}
