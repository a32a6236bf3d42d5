using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Sage.Activation;
using Sage.AOF;
using Sage.Data.AOF;

namespace Sage.Business.AOF
{
	/// <summary>
	/// The entity service of a session. An entity's operation set is one or more rows of the
	/// 'EntityOperations' metadata view (Entity, OperationSet, TableName, Command, BuilderComponent,
	/// ConnectionType): a row with a builder component gets its data from that IEntityBuilder, any
	/// other row runs its command through the data accessor of the session's connection that
	/// ConnectionType names (a property of the session, such as CompanyDataFolderConnection).
	/// </summary>
	public class SageEntityService : IEntityService
	{
		internal const string ComponentsTable = "Components";
		private const string EntityOperationsTable = "EntityOperations";
		private const string UseEntityConnectionType = "UseEntityConnectionType";
		private const string DefaultConnectionType = "CompanyDataFolderConnection";

		private readonly ISession _session;
		private readonly Dictionary<string, DataAccessor> _accessors = new Dictionary<string, DataAccessor>();
		private bool _inTransaction;

		public SageEntityService(ISession session)
		{
			_session = session;
		}

		#region Components

		/// <summary>
		/// Creates the component that the 'Components' metadata lists under <paramref name="name"/>;
		/// null when it lists none.
		/// </summary>
		public static object CreateComponentFromName(string name)
		{
			DataTable components = XMLMetaDataBuilderBase.ReadTable(ComponentsTable);
			foreach (DataRow row in components.Rows)
			{
				if (string.Equals(name, row["Name"] as string, StringComparison.OrdinalIgnoreCase))
					return CreateComponent(row);
			}
			return null;
		}

		internal static object CreateComponent(DataRow component)
		{
			return TypeFactory.CreateDotNetComponent((string)component["AssemblyName"], (string)component["TypeName"],
				component.IsNull("Codebase") ? null : (string)component["Codebase"]);
		}

		#endregion

		#region IEntityService Members

		public DataSet GetEntity(string entityName, string operationSet, Hashtable parameters)
		{
			return GetEntity(entityName, operationSet, parameters, new WorkingSet());
		}

		public DataSet GetEntity(string entityName, string operationSet, Hashtable parameters, WorkingSet sessionState)
		{
			return GetEntity(entityName, operationSet, parameters, sessionState, false, false, false, false, UseEntityConnectionType);
		}

		/// <summary>
		/// The data of <paramref name="operationSet"/> of <paramref name="entityName"/>, in a DataSet
		/// named after the entity. <paramref name="connectionType"/> overrides the connection of the
		/// metadata unless it is UseEntityConnectionType or null.
		/// </summary>
		public DataSet GetEntity(string entityName, string operationSet, Hashtable parameters, WorkingSet sessionState, bool readOnly, bool useLocks, bool reserved1, bool reserved2, string connectionType)
		{
			DataSet entity = new DataSet(entityName);
			foreach (DataRow operation in Operations(entityName, operationSet, null))
			{
				string builderName = operation["BuilderComponent"] as string;
				if (!string.IsNullOrEmpty(builderName))
				{
					IEntityBuilder builder = CreateComponentFromName(builderName) as IEntityBuilder;
					if (builder == null)
						throw new ArgumentException(string.Format(Strings.InvalidComponentName, builderName, typeof(IEntityBuilder).Name));
					entity.Merge(builder.BuildEntityData(this, entityName, operationSet, parameters, sessionState, readOnly, useLocks));
				}
				else
				{
					string connection = (connectionType == null || connectionType == UseEntityConnectionType) ? operation["ConnectionType"] as string : connectionType;
					DataTable table = Accessor(connection).GetDataTable((string)operation["Command"], ParameterSet(parameters));
					table.TableName = (string)operation["TableName"];
					table.DataSet.Tables.Remove(table);
					entity.Tables.Add(table);
				}
			}
			return entity;
		}

		/// <summary>
		/// Saves the changes of every table of <paramref name="entity"/> through the command that the
		/// metadata gives the entity's table.
		/// </summary>
		public void UpdateEntity(DataSet entity)
		{
			foreach (DataTable table in entity.Tables)
			{
				if (table.GetChanges() == null)
					continue;
				DataRow operation = Operations(entity.DataSetName, null, table.TableName)[0];
				Accessor(operation["ConnectionType"] as string).UpdateFromDataTable((string)operation["Command"], table);
			}
		}

		public void UpdateEntity(DataSet entity, Hashtable parameters, WorkingSet sessionState)
		{
			UpdateEntity(entity);
		}

		/// <summary>
		/// Fills each table of a typed entity (a DataSet named after the entity) from the operation
		/// that <paramref name="operationDetails"/> names for it, or else the entity's operation for
		/// that table.
		/// </summary>
		public void FillTypedEntitySet(DataSet typedEntity, Dictionary<string, string> operationDetails, Hashtable parameters, WorkingSet sessionState)
		{
			foreach (DataTable table in typedEntity.Tables)
			{
				string operationSet = null;
				if (operationDetails != null)
					operationDetails.TryGetValue(table.TableName, out operationSet);
				DataRow operation = Operations(typedEntity.DataSetName, operationSet, table.TableName)[0];
				table.Merge(Accessor(operation["ConnectionType"] as string).GetDataTable((string)operation["Command"], ParameterSet(parameters)), false, MissingSchemaAction.Ignore);
			}
		}

		public void BeginTransaction()
		{
			foreach (DataAccessor accessor in _accessors.Values)
				accessor.BeginTransaction();
			_inTransaction = true;
		}

		public void CommitTransaction()
		{
			_inTransaction = false;
			foreach (DataAccessor accessor in _accessors.Values)
				accessor.CommitTransaction();
		}

		public void RollbackTransaction()
		{
			_inTransaction = false;
			foreach (DataAccessor accessor in _accessors.Values)
				accessor.RollbackTransaction();
		}

		public bool IsInTransaction
		{
			get { return _inTransaction; }
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// The metadata rows of the entity, of one operation set and one table where they are given;
		/// throws ArgumentException when there is none.
		/// </summary>
		private static List<DataRow> Operations(string entityName, string operationSet, string tableName)
		{
			List<DataRow> rows = new List<DataRow>();
			foreach (DataRow row in XMLMetaDataBuilderBase.ReadTable(EntityOperationsTable).Rows)
			{
				if ((string)row["Entity"] == entityName
					&& (operationSet == null || (string)row["OperationSet"] == operationSet)
					&& (tableName == null || (row["TableName"] as string) == tableName))
					rows.Add(row);
			}
			if (rows.Count == 0)
				throw new ArgumentException(string.Format("The entity {0} has no operation {1} in the metadata.", entityName, operationSet ?? tableName), "entityName");
			return rows;
		}

		/// <summary>
		/// The data accessor of the session's connection named <paramref name="connectionType"/>,
		/// one a connection; a new one joins the transaction that is open.
		/// </summary>
		private DataAccessor Accessor(string connectionType)
		{
			if (string.IsNullOrEmpty(connectionType))
				connectionType = DefaultConnectionType;
			DataAccessor accessor;
			if (!_accessors.TryGetValue(connectionType, out accessor))
			{
				PropertyInfo property = _session == null ? null : _session.GetType().GetProperty(connectionType);
				IConnectionInfo connection = property == null ? null : property.GetValue(_session, null) as IConnectionInfo;
				if (connection == null)
					throw new ArgumentException(string.Format("The session has no {0}.", connectionType), "connectionType");
				accessor = new DataAccessor(connection);
				if (_inTransaction)
					accessor.BeginTransaction();
				_accessors.Add(connectionType, accessor);
			}
			return accessor;
		}

		internal static WorkingSet ParameterSet(Hashtable parameters)
		{
			WorkingSet workingSet = new WorkingSet();
			if (parameters != null)
				workingSet.ImportValues(parameters);
			return workingSet;
		}

		#endregion
	}
}
