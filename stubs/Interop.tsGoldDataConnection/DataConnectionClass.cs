// Stand-in for the product's data connection COM server (ProgID Solvinor.GoldDataConnection.DataConnection,
// interop assembly Interop.tsGoldDataConnection), which is not available here. It opens on a company
// data folder, a folder holding the control file TS.CTL (see Interop.tsDataFolder), and refuses others.
// The connection last activated (IConnectionActivate) is the one the suite's objects created afterwards
// work on (Active).
using System;
using System.IO;
using System.Runtime.InteropServices;
using Interop.tsDataConnection;

namespace Interop.tsGoldDataConnection
{
	[Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1A04")]
	[ProgId("Solvinor.GoldDataConnection.DataConnection")]
	[ClassInterface(ClassInterfaceType.None)]
	public class DataConnectionClass : DataConnection, IConnectionActivate
	{
		private static IDataConnection _active;
		private string _dataFolder;

		/// <summary>The activated connection; null when none is.</summary>
		public static IDataConnection Active
		{
			get { return _active; }
		}

		public bool Connected
		{
			get { return _dataFolder != null; }
		}

		public string ConnectionString
		{
			get { return _dataFolder ?? string.Empty; }
		}

		public void Connect(string dataFolder)
		{
			if (string.IsNullOrEmpty(dataFolder) || !File.Exists(Path.Combine(dataFolder, "TS.CTL")))
			{
				throw new DirectoryNotFoundException(string.Format("'{0}' is not a data folder.", dataFolder));
			}

			_dataFolder = dataFolder;
		}

		public void Disconnect()
		{
			Deactivate();
			_dataFolder = null;
		}

		public void Activate()
		{
			if (!Connected)
			{
				throw new InvalidOperationException("A data connection must be connected before it is activated.");
			}

			_active = this;
		}

		public void Deactivate()
		{
			if (_active == this)
			{
				_active = null;
			}
		}
	}
}
