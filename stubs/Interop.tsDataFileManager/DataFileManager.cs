// Stand-in for the product's data file manager COM server (interop assembly Interop.tsDataFileManager), which is not
// available here: the data files a process has open (resources by abbreviation, file code and id), and
// the transaction brackets around their updates. The stand-in's business objects write each transaction
// in one statement, so the brackets hold no work of their own.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Interop.tsDataFileResolver;
using Interop.tsObjectFactory;

namespace Interop.tsDataFileManager
{
	public interface IDataFileManager
	{
	}

	[ComImport, Guid("8B1F6A52-3C7E-4D19-A0F4-6E2B9C5D1A01"), CoClass(typeof(DataFileManagerClass))]
	public interface DataFileManager : IDataFileManager
	{
	}

	public interface IDataFileResource
	{
		string Abbreviation { get; }
		short FileCode { get; }
		short FileId { get; }
		void InitDataFileResource(string abbreviation, short fileCode, short fileId);
		void SetFileNum(short fileNumber);
	}

	public interface IDataFileManagerResources2
	{
		IDataFileResource FindDataFileResource(string abbreviation, short fileCode, short fileId);
		void AddResource(IDataFileResource resource);
	}

	public interface IDataFileManagerControl2
	{
		void OpenDataFilesWithNoAutoUpgradeOption(int version, bool noAutoUpgrade);
		void StartTransaction();
		void CommitTransaction();
		void RollbackTransaction();
	}

	public interface IDataFileManagerInitializer
	{
		DataFileManager DataFileManager { get; set; }
	}

	[ProgId("Solvinor.tsDataFileManager.DataFileManager")]
	[ClassInterface(ClassInterfaceType.None)]
	public class DataFileManagerClass : DataFileManager, IDataFileManagerResources2, IDataFileManagerControl2, IRequireDataFileResolver
	{
		private readonly List<IDataFileResource> _resources = new List<IDataFileResource>();
		private IDataFileResolver _resolver;

		/// <summary>The resource of that abbreviation and id; file code 0 matches any.</summary>
		public IDataFileResource FindDataFileResource(string abbreviation, short fileCode, short fileId)
		{
			return _resources.Find(r => r.Abbreviation == abbreviation && r.FileId == fileId && (fileCode == 0 || r.FileCode == fileCode));
		}

		public void AddResource(IDataFileResource resource)
		{
			_resources.Add(resource);
		}

		public void SetDataFileResolver(IDataFileResolver resolver)
		{
			_resolver = resolver;
		}

		public void OpenDataFilesWithNoAutoUpgradeOption(int version, bool noAutoUpgrade)
		{
		}

		public void StartTransaction()
		{
		}

		public void CommitTransaction()
		{
		}

		public void RollbackTransaction()
		{
		}
	}

	[ProgId("Solvinor.tsDataFileManager.DataFileResource")]
	[ClassInterface(ClassInterfaceType.None)]
	public class DataFileResourceClass : IDataFileResource
	{
		public string Abbreviation { get; private set; }
		public short FileCode { get; private set; }
		public short FileId { get; private set; }
		public short FileNumber { get; private set; }

		public void InitDataFileResource(string abbreviation, short fileCode, short fileId)
		{
			Abbreviation = abbreviation;
			FileCode = fileCode;
			FileId = fileId;
		}

		public void SetFileNum(short fileNumber)
		{
			FileNumber = fileNumber;
		}
	}

	[ProgId("Solvinor.tsDataFileManager.DataFileManagerInitializer")]
	[ClassInterface(ClassInterfaceType.None)]
	public class DataFileManagerInitializerClass : IDataFileManagerInitializer, IObjectInitializer
	{
		public DataFileManager DataFileManager { get; set; }
	}
}
