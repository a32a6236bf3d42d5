// Stand-in for the product's commitment manager COM server (interop assembly Interop.Sage.ELNETIA.CommitmentManager),
// which is not available here: the manager that checks and saves commitments, their items and change orders.
using System.Runtime.InteropServices;
using Interop.JCCOMBusinessLayer;
using Interop.tsComUtils;

namespace Interop.Sage.ELNETIA.CommitmentManager
{
	[Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1C11")]
	public interface ICommitmentManager
	{
		/// <summary>Starts the manager for an application, in a Job Cost batch, writing to a Job Cost transaction file.</summary>
		void Initialize(string application, string batch, string source, string transactionFile);

		void Login(string userName);

		/// <summary>Drops whatever was added and not saved.</summary>
		void Reset();

		void Add(IJCCommitment commitment, out StringCollection warnings, out StringCollection infos);

		void Add(IJCCommitmentItem item, out StringCollection warnings, out StringCollection infos);

		void Add(ICommitmentChangeOrder changeOrder, out StringCollection warnings, out StringCollection infos);

		void Add(ICommitmentChangeOrderItem item, out StringCollection warnings, out StringCollection infos);

		/// <summary>Saves everything added since the last reset, all or nothing.</summary>
		void Save(out StringCollection warnings, out StringCollection infos);
	}
}
