// Stand-in for the product's commitment manager COM server (interop assembly Interop.Sage.ELNETIA.CommitmentManager),
// which is not available here: an item of a commitment change order, with the members its callers use.
using System.Runtime.InteropServices;
namespace Interop.Sage.ELNETIA.CommitmentManager
{
	[Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1C13")]
	public interface ICommitmentChangeOrderItem
	{
		string CommitmentID { get; set; }
		string CommitmentChangeOrderID { get; set; }
		short ItemNumber { get; set; }
		double Units { get; set; }
		double Tax { get; set; }
		double Amount { get; set; }
		string Description { get; set; }
	}
}
