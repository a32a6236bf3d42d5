// Stand-in for the product's tsObjectFactory COM server (ProgID tsObjectFactory.Factory), which is not
// available here. It creates components by ProgID through Sage.Activation.TypeFactory, which finds
// the class among the assemblies of the shared folder, once the caller has given its developer ID.
using System;
using System.Runtime.InteropServices;
using Sage.Activation;

namespace Interop.tsObjectFactory
{
	[ProgId("tsObjectFactory.Factory")]
	[ClassInterface(ClassInterfaceType.None)]
	public class FactoryClass : IObjectFactory
	{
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
	}
}
