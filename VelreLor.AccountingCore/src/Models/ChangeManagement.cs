using System.Collections.Generic;

namespace VelreLor.AccountingCore.Models
{
	/// <summary>A change-management document: its activities, the Job Cost transaction files, and what processing it did.</summary>
	public class ChangeManagement
	{
		public bool PostActivity { get; set; }
		public string NewJCTRawName { get; set; }
		public string CurrentJCTRawName { get; set; }
		public List<ChgMgmtActivity> ChgMgmtActivities { get; set; }
		public bool JCCostCodeCategoryAdded { get; set; }
		public string JCPostError { get; set; }
		public string JCPostJournalPath { get; set; }
	}
}
