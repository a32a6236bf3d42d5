// Stand-in for the product's security interfaces (interop assembly Interop.tsAuthInterfaces), which
// are not available here: the client identification of a security manager.
namespace Interop.tsAuthInterfaces
{
	public interface IClientID
	{
		/// <summary>The encoded ID of the program that uses the security manager.</summary>
		string ClientID { get; set; }
	}
}
