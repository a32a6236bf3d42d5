// Stand-in for the product's commitment manager COM server (interop assembly Interop.Sage.ELNETIA.CommitmentManager),
// which is not available here: an item of a commitment change order.
using System.Runtime.InteropServices;

namespace Interop.Sage.ELNETIA.CommitmentManager
{
	[Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1C03")]
	[ClassInterface(ClassInterfaceType.None)]
	public class CommitmentChangeOrderItemClass : ICommitmentChangeOrderItem
	{
		public string CommitmentID { get; set; }
		public string CommitmentChangeOrderID { get; set; }
		public short ItemNumber { get; set; }
		public double Units { get; set; }
		public double Tax { get; set; }
		public double Amount { get; set; }
		public string Description { get; set; }
	}
}
