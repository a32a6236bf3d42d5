// Stand-in for the product's suite manager COM server (ProgID Solvinor.GoldSuiteManager.SuiteManager,
// interop assembly Interop.tsGoldSuiteManager), which is not available here. InitializeSecurity needs
// the caller's developer ID (given to the suite or to its factory) and a connected data connection; it activates that connection (see
// Interop.tsGoldDataConnection), so the objects its factory (Interop.tsObjectFactory) creates work on it.
using System;
using System.Runtime.InteropServices;
using Interop.tsDataConnection;
using Interop.tsObjectFactory;

namespace Interop.tsGoldSuiteManager
{
	[ProgId("Solvinor.GoldSuiteManager.SuiteManager")]
	[ClassInterface(ClassInterfaceType.None)]
	public class SuiteManagerClass : SuiteManager, IObjectFactory
	{
		private IDataConnection _dataConnection;
		private string _developerId;
		private IObjectFactory _factory;

		public IDataConnection DataConnection
		{
			get { return _dataConnection; }
			set { _dataConnection = value; }
		}

		public string DeveloperID
		{
			get { return _developerId; }
			set { _developerId = value; }
		}

		/// <summary>
		/// The object factory; security is initialized on first use when the developer ID and a connected
		/// connection are given (else the caller gives the factory its developer ID and creates the data
		/// connection through it).
		/// </summary>
		public object FactoryManager
		{
			get
			{
				if (_factory == null)
				{
					if (!string.IsNullOrEmpty(_developerId) && _dataConnection != null && _dataConnection.Connected)
					{
						InitializeSecurity();
					}
					else
					{
						_factory = new FactoryClass();
						_factory.DeveloperID = _developerId;
					}
				}
				return _factory;
			}
		}

		/// <summary>Needs the developer ID, given to the suite or to its factory.</summary>
		public void InitializeSecurity()
		{
			if (string.IsNullOrEmpty(_developerId) && _factory != null)
			{
				_developerId = _factory.DeveloperID;
			}
			if (string.IsNullOrEmpty(_developerId))
			{
				throw new UnauthorizedAccessException("A developer ID must be given before the suite's security is initialized.");
			}
			if (_dataConnection == null || !_dataConnection.Connected)
			{
				throw new InvalidOperationException("The suite needs a connected data connection.");
			}

			((IConnectionActivate)_dataConnection).Activate();
			_factory = _factory ?? new FactoryClass();
			_factory.DeveloperID = _developerId;
		}

		/// <summary>The suite as an object factory: its factory's, once its security is initialized.</summary>
		public object CreateObject(string progId)
		{
			return Factory().CreateObject(progId);
		}

		public object CreateObjectEx(Guid classId, Guid interfaceId)
		{
			return Factory().CreateObjectEx(classId, interfaceId);
		}

		public void SetLibraryKey(string library, string key)
		{
			Factory().SetLibraryKey(library, key);
		}

		private IObjectFactory Factory()
		{
			IObjectFactory factory = (IObjectFactory)FactoryManager;
			if (factory == null)
			{
				throw new InvalidOperationException("The suite's security is not initialized.");
			}
			return factory;
		}
	}
}
