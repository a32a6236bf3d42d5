using System;

namespace Sage.Activation
{
	/// <summary>
	/// Thrown when type information cannot be read.
	/// </summary>
	[Serializable]
	public class TypeReaderException : Exception
	{
		public TypeReaderException(string message) : base(message)
		{
		}
	}
}
