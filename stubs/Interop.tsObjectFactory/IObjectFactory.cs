// Stand-in for the product's tsObjectFactory COM server (interop assembly Interop.tsObjectFactory),
// which is not available here: the object factory interface, with the members its callers use.
using System;

namespace Interop.tsObjectFactory
{
	public interface IObjectFactory
	{
		/// <summary>The ID of the developer whose program asks for objects; required before CreateObject.</summary>
		string DeveloperID { get; set; }

		/// <summary>Creates the component that the ProgID names.</summary>
		object CreateObject(string progId);

		/// <summary>Creates the component of that class ID, asked for by its interface ID.</summary>
		object CreateObjectEx(Guid classId, Guid interfaceId);

		/// <summary>Gives the key that a library of components is unlocked with.</summary>
		void SetLibraryKey(string library, string key);
	}
}
