using System;

namespace Sage.GeneratedORM.Replicator
{
    /// <summary>
    /// A column of a replicated table: its Pervasive name, type and length, and whether it is copied.
    /// </summary>
    public class Column_Setting
    {
        /// <summary>Columns are kept in their source order.</summary>
        public struct PrimaryKey : IComparable<PrimaryKey>
        {
            public int Ordinal;

            public int CompareTo(PrimaryKey other)
            {
                return Ordinal.CompareTo(other.Ordinal);
            }
        }

        public PrimaryKey Key
        {
            get { return new PrimaryKey { Ordinal = Ordinal }; }
        }

        public int Ordinal { get; set; }

        public string Name { get; set; }

        /// <summary>The framework type name of the column's values, e.g. System.String.</summary>
        public string Datatype { get; set; }

        /// <summary>The maximum length of a text column; -1 when it has none.</summary>
        public int Length { get; set; }

        public bool Enabled { get; set; }

        /// <summary>The SQL Server type that holds the column's values.</summary>
        public string SQLDatatype
        {
            get
            {
                switch (Datatype)
                {
                    case "System.Boolean": return "bit";
                    case "System.Byte": return "tinyint";
                    case "System.Int16": return "smallint";
                    case "System.Int32": return "int";
                    case "System.Int64": return "bigint";
                    case "System.Decimal": return "decimal(38, 10)";
                    case "System.Single":
                    case "System.Double": return "float";
                    case "System.DateTime": return "datetime2";
                    case "System.TimeSpan": return "time";
                    case "System.Guid": return "uniqueidentifier";
                    case "System.Byte[]": return Length > 0 && Length <= 8000 ? $"varbinary({Length})" : "varbinary(max)";
                    default: return Length > 0 && Length <= 4000 ? $"nvarchar({Length})" : "nvarchar(max)";
                }
            }
        }
    }
}
