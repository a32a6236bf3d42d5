namespace Sage.Windows.Forms.ELNETIA
{
	/// <summary>
	/// Move page status
	/// </summary>
	enum MoveStatus
	{
		/// <summary>
		/// CompletedSuccessfully
		/// </summary>
		CompletedSuccessfully = 0,
		/// <summary>
		/// Aborted
		/// </summary>
		CancelledByUser = 1,
		/// <summary>
		/// Failed
		/// </summary>
		CompletedUnsuccessfully = 2
	};
}
