// Stand-in for the product's commitment manager COM server (interop assembly Interop.Sage.ELNETIA.CommitmentManager),
// which is not available here: a change order of a commitment, with the members its callers use.
using System.Runtime.InteropServices;
using System;

namespace Interop.Sage.ELNETIA.CommitmentManager
{
	[Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1C12")]
	public interface ICommitmentChangeOrder
	{
		string CommitmentChangeOrderID { get; set; }
		string CommitmentID { get; set; }
		string Description { get; set; }
		DateTime Date { get; set; }
		string Job { get; set; }
		string Extra { get; set; }
		string ChangeOrder { get; set; }
		string Type { get; set; }
		bool VerbalNoticeReceived { get; set; }
		string VerbalNoticeReceivedFrom { get; set; }
		DateTime DateVerbalNoticeReceived { get; set; }
		bool WrittenNoticeReceived { get; set; }
		string WrittenNoticeReceivedFrom { get; set; }
		DateTime DateWrittenNoticeReceived { get; set; }
		string PreparedBy { get; set; }
		double QuoteAmount { get; set; }
		int Status { get; set; }
		string ScopeOfWork { get; set; }
	}
}
