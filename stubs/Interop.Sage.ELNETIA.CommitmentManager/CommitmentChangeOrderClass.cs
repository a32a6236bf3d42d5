// Stand-in for the product's commitment manager COM server (interop assembly Interop.Sage.ELNETIA.CommitmentManager),
// which is not available here: a change order of a commitment.
using System;
using System.Runtime.InteropServices;

namespace Interop.Sage.ELNETIA.CommitmentManager
{
	[Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1C02")]
	[ClassInterface(ClassInterfaceType.None)]
	public class CommitmentChangeOrderClass : ICommitmentChangeOrder
	{
		public string CommitmentChangeOrderID { get; set; }
		public string CommitmentID { get; set; }
		public string Description { get; set; }
		public DateTime Date { get; set; }
		public string Job { get; set; }
		public string Extra { get; set; }
		public string ChangeOrder { get; set; }
		public string Type { get; set; }
		public bool VerbalNoticeReceived { get; set; }
		public string VerbalNoticeReceivedFrom { get; set; }
		public DateTime DateVerbalNoticeReceived { get; set; }
		public bool WrittenNoticeReceived { get; set; }
		public string WrittenNoticeReceivedFrom { get; set; }
		public DateTime DateWrittenNoticeReceived { get; set; }
		public string PreparedBy { get; set; }
		public double QuoteAmount { get; set; }
		public int Status { get; set; }
		public string ScopeOfWork { get; set; }
	}
}
