// Stand-in for the product's suite manager COM server (ProgID Solvinor.GoldSuiteManager.SuiteManager,
// interop assembly Interop.tsGoldSuiteManager), which is not available here. InitializeSecurity needs
// the caller's developer ID and a connected data connection; it activates that connection (see
// Interop.tsGoldDataConnection), so the objects its factory (Interop.tsObjectFactory) creates work on it.
using System;
using System.Runtime.InteropServices;
using Interop.tsDataConnection;
using Interop.tsObjectFactory;

namespace Interop.tsGoldSuiteManager
{
	[ProgId("Solvinor.GoldSuiteManager.SuiteManager")]
	[ClassInterface(ClassInterfaceType.None)]
	public class SuiteManagerClass : SuiteManager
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

		public object FactoryManager
		{
			get { return _factory; }
		}

		public void InitializeSecurity()
		{
			if (string.IsNullOrEmpty(_developerId))
			{
				throw new UnauthorizedAccessException("A developer ID must be given before the suite's security is initialized.");
			}
			if (_dataConnection == null || !_dataConnection.Connected)
			{
				throw new InvalidOperationException("The suite needs a connected data connection.");
			}

			((IConnectionActivate)_dataConnection).Activate();
			_factory = new FactoryClass();
			_factory.DeveloperID = _developerId;
		}
	}
}
