using System;
using System.Collections;
using Sage.Business.AOF;
using Sage.Data.AOF;

namespace Sage.Windows.Forms.ELNETIA.Shared
{
	/// <summary>
	/// Runs "Service:Method" commands of the accounting services on a connection for a window: a
	/// failure is shown to the user under the window's title and the command gives null.
	/// </summary>
	public class ServiceProxy
	{
		private readonly EntityService _service;
		private readonly string _title;

		public ServiceProxy(IConnectionInfo connection)
			: this(connection, null)
		{
		}

		public ServiceProxy(IConnectionInfo connection, string title)
		{
			_service = new EntityService(connection);
			_title = title;
		}

		public object Execute(string command)
		{
			return ExecuteAndReturn(command, null, new string[0]);
		}

		public object Execute(string command, Hashtable arguments)
		{
			return ExecuteAndReturn(command, arguments, new string[0]);
		}

		public Hashtable ExecuteAndReturn(string command, params string[] returnNames)
		{
			return ExecuteAndReturn(command, null, returnNames);
		}

		public Hashtable ExecuteAndReturn(string command, Hashtable arguments, params string[] returnNames)
		{
			try
			{
				return _service.ExecuteAndReturn(command, arguments, returnNames);
			}
			catch (Exception e)
			{
				if (!new StandardExceptionHandler(_title ?? command).HandleException(e))
					throw;
				return null;
			}
		}
	}
}
