using System;
using System.Collections;
using System.Runtime.InteropServices;
using Sage.Diagnostics;
using PRM = System.Diagnostics.Process;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Data shared between the client application and the control component. The client application runs
	/// in a seperate appdomain from the control component and cannot supply runtime objects to the control
	/// component. This class manages a global repository that is shared between both appdomains such
	/// that the client application can make runtime objects available for the control component to consume.
	/// </summary>
	[ComVisible(false)]
	public class GlobalDataStore : MarshalByRefObject, IGlobalDataStore
	{
		
		/// <summary>
		/// SortedList keeps keys unique and ordered, and every access locks its SyncRoot because
		/// callers from other AppDomains can reach the store concurrently.
		/// </summary>
		private readonly SortedList _dataStore = new SortedList();

		/// <summary>
		/// Creates a new global data store. This store is intended to be shared across AppDomains.
		/// </summary>
		public GlobalDataStore() {}

		/// <summary>
		/// Adds data with the specified ID to the data store. The ID must be unique and it cannot already
		/// already exist within the data store.
		/// </summary>
		/// <param name="ID">unique ID that identifies this data</param>
		/// <param name="data">data to store</param>
		public void AddData(string ID, object data)
		{
			// The ID is checked and the lock is then released before Add, so a concurrent add of
			// the same ID can still make Add throw its own ArgumentException.
			ValidateNewID(ID);
			ArgumentValidator.ValidateNonNullReference (data, "data", 
				"GlobalDataStore");

			lock(_dataStore.SyncRoot)
			{
				_dataStore.Add(ID, data);
			}
		}

		/// <summary>
		/// Updates the data with the specified ID in the data store. The ID must already exist within the data store
		/// </summary>
		/// <param name="ID">unique ID that identifies this data</param>
		/// <param name="data">data to update</param>
		public void UpdateData(string ID, object data)
		{
			// Null data is rejected, so a stored entry is never null and GetData never returns
			// null for a contained ID.
			ValidateContainedID(ID);
			ArgumentValidator.ValidateNonNullReference (data, "data", 
				"GlobalDataStore");

			lock(_dataStore.SyncRoot)
			{
				_dataStore[ID] = data;
			}
		}
		
		/// <summary>
		/// Retrieves the data with the specified ID from the data store. The ID must already exist within the data store.
		/// </summary>
		/// <param name="ID">unique ID that identifies this data</param>
		/// <returns>data associated with the specified ID</returns>
		public object GetData(string ID)
		{
			ValidateContainedID(ID);

			lock(_dataStore.SyncRoot)
			{
				return _dataStore[ID];
			}
		}
		
		/// <summary>
		/// Removes the data with the specified ID from the data store.
		/// </summary>
		/// <param name="ID">unique ID that identifies this data</param>
		public void RemoveData(string ID)
		{
			// An unknown ID throws here, although SortedList.Remove would otherwise ignore a
			// missing key quietly.
			ValidateContainedID(ID);
			lock(_dataStore.SyncRoot)
			{
				_dataStore.Remove(ID);
			}
		}

		/// <summary>
		/// Returns true if the data contains an ID
		/// </summary>
		/// <param name="ID">identifier to test</param>
		/// <returns>true if the data contains the ID</returns>
		public bool Contains(string ID)
		{
			// Unlike the other members, a null or empty ID is not rejected here before the lookup.
			lock (_dataStore.SyncRoot)
			{
				return _dataStore.ContainsKey(ID);
			}
		}

		/// <summary>
		/// Lifetime service for the global data store object. Overridden to return null so that the LifetimeServices
		/// extension will be used to manage the object. 
		/// </summary>
		/// <returns>Null lease lifetime service</returns>
		public override object InitializeLifetimeService()
		{
			// A null lease keeps the object alive for as long as the host process runs, so remote
			// clients never lose it to lease expiry.
			return null;
		}

		private void ValidateNewID (string ID)
		{
			ArgumentValidator.ValidateNonEmptyString(ID, "ID", 
				"GlobalDataStore");

			lock(_dataStore.SyncRoot)
			{
				// ID must not already exist.
				if(_dataStore.Contains(ID))
				{
					string msg = Strings.DataWithThisKeyAlreadyExists ;
					EventLogger.WriteMessage("GlobalDataStore", msg, MessageType.Exception);
					throw new ArgumentException(msg, "ID");
				}
			}
		}
		
		private void ValidateContainedID (string ID)
		{
			ArgumentValidator.ValidateNonEmptyString(ID, "ID", 
				"GlobalDataStore");

			lock(_dataStore.SyncRoot)
			{
				// ID must already exist.
				if(!_dataStore.Contains(ID))
				{
					// The process id goes into the message so that the log shows which host's
					// store was missing the key.
					int id = PRM.GetCurrentProcess().Id;
					string msg = string.Format(Strings.NoDataWithIdFormat, ID, id);
					EventLogger.WriteMessage("GlobalDataStore", msg, MessageType.Exception);
					throw new ArgumentException(msg, "ID");
				}
			}
		}
	}
}
