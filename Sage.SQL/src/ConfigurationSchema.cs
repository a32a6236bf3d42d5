/*
 * Holds one T-SQL script that creates the Replicator and Common schemas and six tables of the
 * configuration database. Every statement is guarded by a SCHEMA_ID or OBJECT_ID check, so running
 * it again creates only what is absent and never alters a table that already exists.
 */
namespace Sage.SQL
{
	/// <summary>
	/// The configuration database's schema: the replication settings, the change queue and the
	/// cross-machine mutexes. Running it again adds only what is missing.
	/// </summary>
	internal static class ConfigurationSchema
	{
		/// <summary>
		/// The order is needed: the schemas come first, and Database_Setting and Table_Setting are
		/// created before the link table and Column_Setting, whose REFERENCES clauses need them.
		/// The link table's composite key lets each table setting be joined to a database setting
		/// once, and Column_Setting's key lets each Ordinal appear once per table setting. CREATE
		/// SCHEMA runs through EXEC because it must be alone in its batch.
		/// </summary>
		public const string Create = @"
IF SCHEMA_ID(N'Replicator') IS NULL EXEC (N'CREATE SCHEMA [Replicator]');
IF SCHEMA_ID(N'Common') IS NULL EXEC (N'CREATE SCHEMA [Common]');
IF OBJECT_ID(N'[Replicator].[Database_Setting]') IS NULL
CREATE TABLE [Replicator].[Database_Setting]
(
    [_Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DatabaseName] nvarchar(128) NOT NULL UNIQUE,
    [CompanyName] nvarchar(256) NULL,
    [PervasiveDataFolder] nvarchar(260) NOT NULL,
    [PervasiveUserName] nvarchar(128) NULL,
    [PervasivePassword] nvarchar(128) NULL,
    [ReplicatorPID] int NULL
);
IF OBJECT_ID(N'[Replicator].[Table_Setting]') IS NULL
CREATE TABLE [Replicator].[Table_Setting]
(
    [_Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Table] nvarchar(128) NOT NULL,
    [TableName] nvarchar(128) NOT NULL,
    [FileName] nvarchar(260) NOT NULL,
    [FolderSuffix] nvarchar(260) NULL,
    [PervasiveDriver] nvarchar(128) NOT NULL,
    [Enabled] bit NOT NULL,
    [ExistsInSource] bit NOT NULL,
    [MethodOfReplication] nvarchar(32) NOT NULL
);
IF OBJECT_ID(N'[Replicator].[Database_Setting↔TableSettings]') IS NULL
CREATE TABLE [Replicator].[Database_Setting↔TableSettings]
(
    [Database_Setting_Id] uniqueidentifier NOT NULL REFERENCES [Replicator].[Database_Setting]([_Id]),
    [Table_Setting_Id] uniqueidentifier NOT NULL REFERENCES [Replicator].[Table_Setting]([_Id]),
    PRIMARY KEY ([Database_Setting_Id], [Table_Setting_Id])
);
IF OBJECT_ID(N'[Replicator].[Column_Setting]') IS NULL
CREATE TABLE [Replicator].[Column_Setting]
(
    [Table_Setting_Id] uniqueidentifier NOT NULL REFERENCES [Replicator].[Table_Setting]([_Id]),
    [Ordinal] int NOT NULL,
    [Name] nvarchar(128) NOT NULL,
    [Datatype] nvarchar(64) NOT NULL,
    [Length] int NOT NULL,
    [Enabled] bit NOT NULL,
    PRIMARY KEY ([Table_Setting_Id], [Ordinal])
);
IF OBJECT_ID(N'[Replicator].[ChangeQueue]') IS NULL
CREATE TABLE [Replicator].[ChangeQueue]
(
    [_Id] bigint IDENTITY PRIMARY KEY,
    [Filename] nvarchar(260) NOT NULL,
    [When] datetime2 NOT NULL,
    [Type] nvarchar(16) NOT NULL,
    [RowId] uniqueidentifier NULL,
    [Table] nvarchar(128) NULL
);
IF OBJECT_ID(N'[Common].[Mutex]') IS NULL
CREATE TABLE [Common].[Mutex]
(
    [Name] nvarchar(256) NOT NULL PRIMARY KEY,
    [Connection] int NOT NULL,
    [Host] nvarchar(128) NOT NULL,
    [Process] int NOT NULL,
    [Description] nvarchar(256) NULL
);
";
	}
}
