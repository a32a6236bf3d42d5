using System;

namespace Sage.Activation
{
	/// <summary>
	/// Thrown when the type factory cannot load, find or create the requested type.
	/// </summary>
	[Serializable]
	public class TypeFactoryException : Exception
	{
		public TypeFactoryException(string message) : base(message)
		{
		}

		public TypeFactoryException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
