using System;
using System.Collections;
using System.Reflection;
using Sage.AOF;
using Sage.Data.AOF;

namespace Sage.Business.AOF
{
	/// <summary>
	/// Runs "Service:Method" commands on one connection. The service is the component that the
	/// 'Components' metadata lists under that name; its method takes a working set holding the
	/// parameters, the "DataAccessor" of the connection and this "EntityService", and leaves its
	/// results there by name.
	/// </summary>
	public class EntityService
	{
		private readonly IConnectionInfo _connectionInfo;

		public EntityService(IConnectionInfo connectionInfo)
		{
			_connectionInfo = connectionInfo;
		}

		public Hashtable ExecuteAndReturn(string command, string[] returnNames)
		{
			return ExecuteAndReturn(command, null, returnNames);
		}

		/// <summary>
		/// Runs <paramref name="command"/> and returns the results named in
		/// <paramref name="returnNames"/> that it gave, by name.
		/// </summary>
		public Hashtable ExecuteAndReturn(string command, Hashtable parameters, string[] returnNames)
		{
			string[] parts = command.Split(':');
			if (parts.Length != 2)
				throw new ArgumentException(command, "command");

			object service = SageEntityService.CreateComponentFromName(parts[0]);
			if (service == null)
				throw new ArgumentException(string.Format("No service {0} in the Components metadata.", parts[0]), "command");
			MethodInfo method = service.GetType().GetMethod(parts[1], new Type[] { typeof(WorkingSet) });
			if (method == null)
				throw new ArgumentException(string.Format("The service {0} has no method {1}.", parts[0], parts[1]), "command");

			WorkingSet workingSet = SageEntityService.ParameterSet(parameters);
			workingSet.SetValue("DataAccessor", new DataAccessor(_connectionInfo));
			workingSet.SetValue("EntityService", this);
			try
			{
				method.Invoke(service, new object[] { workingSet });
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
			return workingSet.ExportValues(returnNames);
		}
	}
}
