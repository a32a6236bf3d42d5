namespace Sage.Activation
{
	/// <summary>
	/// Names a .NET component: its assembly (with or without ".dll"), its full type name and the
	/// folder it is loaded from.
	/// </summary>
	public class ComponentActivationInfo
	{
		public ComponentActivationInfo(string assemblyName, string typeName, string codebase)
		{
			_assemblyName = assemblyName;
			_typeName = typeName;
			_codebase = codebase;
		}

		public string AssemblyName
		{
			get { return _assemblyName; }
		}

		public string TypeName
		{
			get { return _typeName; }
		}

		public string Codebase
		{
			get { return _codebase; }
		}

		private readonly string _assemblyName;
		private readonly string _typeName;
		private readonly string _codebase;
	}
}
