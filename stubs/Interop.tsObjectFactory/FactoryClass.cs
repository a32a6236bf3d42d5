// Stand-in for the product's tsObjectFactory COM server (ProgID tsObjectFactory.Factory), which is not
// available here. It creates components by ProgID through Sage.Activation.TypeFactory, which finds
// the class among the assemblies of the shared folder, once the caller has given its developer ID; by class ID,
// it finds the class among the loaded assemblies. Library keys are kept as given: they can't be checked here.
using System;
using System.Runtime.InteropServices;
using Sage.Activation;

namespace Interop.tsObjectFactory
{
	[ProgId("tsObjectFactory.Factory")]
	[ClassInterface(ClassInterfaceType.None)]
	public class FactoryClass : IObjectFactory, Interop.tsFactoryManager.IFactoryManager
	{
		private readonly System.Collections.Generic.Dictionary<string, string> _libraryKeys = new System.Collections.Generic.Dictionary<string, string>();
		private string _developerId;

		public string DeveloperID
		{
			get { return _developerId; }
			set { _developerId = value; }
		}

		public object CreateObject(string progId)
		{
			if (string.IsNullOrEmpty(_developerId))
			{
				throw new UnauthorizedAccessException("A developer ID must be given before the object factory creates objects.");
			}

			return TypeFactory.CreateCOMComponent(progId);
		}

		public object CreateObjectEx(Guid classId, Guid interfaceId)
		{
			if (string.IsNullOrEmpty(_developerId))
			{
				throw new UnauthorizedAccessException("A developer ID must be given before the object factory creates objects.");
			}

			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.IsDynamic ? new Type[0] : assembly.GetExportedTypes();
				}
				catch (Exception)
				{
					continue;
				}
				foreach (Type type in types)
				{
					if (classId != Guid.Empty && type.IsClass && !type.IsAbstract && type.GUID == classId && Array.Exists(type.GetInterfaces(), i => i.GUID == interfaceId))
					{
						return Activator.CreateInstance(type);
					}
				}
			}
			throw new COMException(string.Format("Class {0} is not registered.", classId), unchecked((int)0x80040154));
		}

		/// <summary>The initializers given for the objects of each ProgID.</summary>
		private readonly System.Collections.Generic.Dictionary<string, object> _initializers = new System.Collections.Generic.Dictionary<string, object>();

		public void AddInitializer(string progId, object initializer)
		{
			_initializers[progId] = initializer;
		}

		public void SetLibraryKey(string library, string key)
		{
			_libraryKeys[library] = key;
		}
	}
}
