using System;

namespace Sage.SQL
{
	/// <summary>
	/// A database of a SQL Server instance.
	/// </summary>
	public class Database : IDisposable
	{
		public const string DatabaseTypeCompany = "Company";
		public const string DatabaseTypeConfiguration = "Configuration";
		private const string TypeProperty = "Sage300ELNETIA.DatabaseType";
		private const string VersionProperty = "Sage300ELNETIA.Version";
		internal const string CreatedByHostProperty = "Sage.Common.CreatedBy.HOSTNAME";

		/// <summary>The schema versions this build of the product works with.</summary>
		public static readonly Version RequiredCompanyVersion = new Version("20.01.00.0000");
		public static readonly Version RequiredConfigurationVersion = new Version("20.01.00.0000");

		/// <summary>A database schema version, "major.minor.build.revision", compared part by part.</summary>
		public sealed class Version : IComparable<Version>
		{
			private readonly System.Version _value;

			public Version(string value)
			{
				_value = System.Version.Parse(value);
			}

			public int CompareTo(Version other)
			{
				return _value.CompareTo(other._value);
			}

			public override bool Equals(object obj)
			{
				return obj is Version other && _value.Equals(other._value);
			}

			public override int GetHashCode()
			{
				return _value.GetHashCode();
			}

			public override string ToString()
			{
				return string.Format("{0:00}.{1:00}.{2:00}.{3:0000}", _value.Major, _value.Minor, _value.Build, _value.Revision);
			}

			public static bool operator ==(Version a, Version b) { return Equals(a, b); }
			public static bool operator !=(Version a, Version b) { return !Equals(a, b); }
			public static bool operator >(Version a, Version b) { return a.CompareTo(b) > 0; }
			public static bool operator <(Version a, Version b) { return a.CompareTo(b) < 0; }
		}
		public Database(Server server, string name)
		{
			Server = server;
			Name = name;
		}

		public string Name { get; private set; }

		/// <summary>The instance that holds this database.</summary>
		public Server Server { get; private set; }

		/// <summary>Opens a new connection to this database.</summary>
		public Connection CreateConnection()
		{
			return new Connection(Server.Connect(Name, 15), this);
		}

		public int ExecuteNonQuery(string sql)
		{
			using (Connection connection = CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				return command.ExecuteNonQuery(sql);
			}
		}

		public bool SchemaExists(string schema)
		{
			return Scalar("SELECT COUNT(*) FROM sys.schemas WHERE name = @a;", schema, null, null) is int count && count > 0;
		}

		public void CreateSchema(string schema)
		{
			ExecuteNonQuery("CREATE SCHEMA [" + schema.Replace("]", "]]") + "];");
		}

		public bool ObjectExists(string schema, string name, string type = null)
		{
			using (Connection connection = CreateConnection())
			{
				return connection.ObjectExists(schema, name, type);
			}
		}

		public bool ColumnExists(string schema, string table, string column)
		{
			return Scalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = @a AND TABLE_NAME = @b AND COLUMN_NAME = @c;",
				schema, table, column) is int count && count > 0;
		}

		/// <summary>True when the company's Sage 300 ELNETIA security is switched on (its control row says so).</summary>
		public bool IsSage300ELNETIASecurityEnabled()
		{
			return IsFlagSet("SecurityEnabled");
		}

		/// <summary>True when row-level security for the reporting users is switched on for the company.</summary>
		public bool IsSage300CRERLSSecurityEnabled()
		{
			return IsFlagSet("RLSSecurityEnabled");
		}

		private bool IsFlagSet(string name)
		{
			if (!ObjectExists("Security", "Setting", "U"))
				return false;
			object value = Scalar("SELECT [Value] FROM [Security].[Setting] WHERE [Name] = @a;", name, null, null);
			return value != null && value != DBNull.Value && Convert.ToBoolean(value);
		}

		/// <summary>Company or Configuration, as the database's properties say; empty for another database.</summary>
		public string GetDatabaseType()
		{
			return Property(TypeProperty) ?? string.Empty;
		}

		/// <summary>The schema version the database's properties give; 00.00.00.0000 when none.</summary>
		public Version GetVersion()
		{
			return new Version(Property(VersionProperty) ?? "0.0.0.0");
		}

		internal void SetProperties(string type, Version version)
		{
			SetExtendedProperty(TypeProperty, type);
			SetExtendedProperty(VersionProperty, version.ToString());
		}

		internal void SetExtendedProperty(string name, string value)
		{
			Scalar("IF EXISTS (SELECT 1 FROM sys.extended_properties WHERE class = 0 AND name = @a) EXEC sp_updateextendedproperty @a, @b " +
				"ELSE EXEC sp_addextendedproperty @a, @b;", name, value, null);
		}

		/// <summary>A database-level extended property's text; empty when the database has none of that name.</summary>
		public string GetExtendedProperty_String(string name)
		{
			return Property(name) ?? string.Empty;
		}

		/// <summary>
		/// Runs a script of batches separated by GO lines, each in turn; with stopOnError a failing
		/// batch ends the script, otherwise the rest still run.
		/// </summary>
		public void ExecuteScript(string script, bool stopOnError)
		{
			string[] batches = System.Text.RegularExpressions.Regex.Split(script, @"^\s*GO\s*$",
				System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			using (Connection connection = CreateConnection())
			{
				foreach (string batch in batches)
				{
					if (batch.Trim().Length == 0)
						continue;
					try
					{
						using (Command command = connection.CreateCommand())
						{
							command.ExecuteNonQuery(batch);
						}
					}
					catch (Exceptions.SQLException) when (!stopOnError)
					{
					}
				}
			}
		}

		private string Property(string name)
		{
			object value = Scalar("SELECT CONVERT(nvarchar(128), value) FROM sys.extended_properties WHERE class = 0 AND name = @a;", name, null, null);
			return value == null || value == DBNull.Value ? null : (string)value;
		}

		/// <summary>Backs the database up to the file (a full, copy-only backup) and gives the file's path.</summary>
		public string Backup(string file, string description)
		{
			Scalar("EXEC (N'BACKUP DATABASE ' + QUOTENAME(@a) + N' TO DISK = ' + QUOTENAME(@b, '''') + N' WITH COPY_ONLY, INIT, NAME = ' + QUOTENAME(@c, ''''));",
				Name, file, description);
			return file;
		}

		/// <summary>Backs the database up to &lt;folder&gt;\&lt;name&gt;.bak.</summary>
		public string BackupWithDatabaseDirectory(string folder)
		{
			return Backup(System.IO.Path.Combine(folder, Name + ".bak"), Name);
		}

		internal object Scalar(string sql, object a, object b, object c)
		{
			using (Connection connection = CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				command.SetParameter("a", a);
				command.SetParameter("b", b);
				command.SetParameter("c", c);
				return command.ExecuteScalar(sql);
			}
		}

		/// <summary>Holds no open resource: each connection is disposed by its own user.</summary>
		public void Dispose()
		{
		}
	}
}
