namespace VelreLor.AccountingCore.Enums
{
	/// <summary>The kinds of change-management activity; the numbers are the Job Cost transaction types they write.</summary>
	public enum ChangeMgmtActType
	{
		PendingEstimateChange = 2,
		ApprovedEstimateChange = 3,
		PendingScheduleValueChange = 25,
		ApprovedScheduleValueChange = 26,
		PendingScheduleValueChange2 = 33,
		PendingScheduleValueChange3 = 34
	}
}
