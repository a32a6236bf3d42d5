namespace Sage.JalroBex.Replicator
{
	// RetVal is used as the return value for core replicator routines.
	public enum RetVal
	{
		// Integer values are returned in non-exceptional occurences within the routine.  All return 
		// values 0 and greater are considered to be successful occurrences

		Success = 0,
		/// <summary>
		/// Counts as success, since it is not negative, but ends the loop without calling the
		/// success or error delegate.
		/// </summary>
		TerminateAction = 1,	// Used to break out of Replicate processing loop but not call delegate for success or for error handling on Replicate return

		// Negative integer values are returned in error situations.  All return values less than 0 are
		// an error occurrence

		Error = -1,				// Generic error
		SQLConnectionError = -2, 
		CompanyInfoError = -3,
	}
}
